/// <summary>
/// Two event-handler signatures, each pairing a sender with its own argument type.
/// </summary>
internal delegate void FirstInternalEventHandler(object sender, FirstInternalEventArgs e);

internal delegate void SecondInternalEventHandler(object sender, SecondInternalEventArgs e);
