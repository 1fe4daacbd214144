using System;

[Serializable]
public class GlobalLocalizedStringDataWrapper : JsonWrapper
{
  public GlobalLocalizedStringData data;
}

[Serializable]
public class GlobalDialogDataWrapper : JsonWrapper
{
  public GlobalDialogData data;
}

[Serializable]
public class GlobalPoolSoundDataWrapper : JsonWrapper
{
  public GlobalPoolSoundData data;
}
