// Stand-in for the Facebook SDK for Unity: the platform component that FB talks through, and the iOS one.
using UnityEngine;

namespace Facebook
{
	public interface IFacebook
	{
	}

	public class IOSFacebook : MonoBehaviour, IFacebook
	{
	}
}
