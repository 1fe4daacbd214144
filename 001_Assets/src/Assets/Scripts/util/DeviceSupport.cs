// Whether this device loads the full level detail (more ghost riders, higher quality); the debug menu can switch it.
// Desktop players count as high end.
public static class DeviceSupport
{
	public static bool IsHighEnd { get; set; } = true;
}
