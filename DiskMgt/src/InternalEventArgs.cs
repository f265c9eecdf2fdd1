/// <summary>
/// Arguments of FirstInternalEventHandler; they carry no data.
/// </summary>
internal class FirstInternalEventArgs : System.EventArgs
{
}

/// <summary>
/// Arguments of SecondInternalEventHandler; they carry no data.
/// </summary>
internal class SecondInternalEventArgs : System.EventArgs
{
}
