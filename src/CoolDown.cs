/// <summary>
/// Declares a callback type whose handlers take no arguments and return nothing.
/// </summary>
public delegate void CoolDownFinishedEventHandler();
