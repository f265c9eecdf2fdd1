using System;
using JalraNo.DiskMgt.Common.Interface;
using JalraNo.DiskMgt.Common.Ipc;

/// <summary>
/// The service's hold on one subscribed observer (a remoting proxy into the console).
/// </summary>
public sealed class ObserverConnection : IDisposable
{
    private IDiskObserver _observer;
    private readonly Guid _observerId;

    public ObserverConnection(IDiskObserver observer)
    {
        _observer = observer;
        _observerId = observer.ObserverId;
    }

    public Guid GetObserverId()
    {
        return _observerId;
    }

    public IDiskObserver GetObserver()
    {
        return _observer;
    }

    public void NotifyObserver(Notification n)
    {
        _observer.Notify(n);
    }

    /// <summary>
    /// Reads the id over the channel; false when the client has gone.
    /// </summary>
    public bool ObserverClientExists()
    {
        try
        {
            Guid id = _observer.ObserverId;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public void Dispose()
    {
        _observer = null;
    }
}
