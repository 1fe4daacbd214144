/// <summary>
/// Signature for a callback that takes no arguments and returns nothing at all.
/// </summary>
public delegate void QUALARACallback(); 
