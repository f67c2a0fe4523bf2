// In-process notices by name: Post calls every observer of that name.
using System;
using System.Collections.Generic;

namespace GameLib.NotificationCenter
{
public class NotificationCenter
{
    public static NotificationCenter Default { get { return SingletonData<NotificationCenter>.Instance; } }

    readonly Dictionary<string, Action<object, object>> _observers = new Dictionary<string, Action<object, object>>();

    public void AddObserver(string name, Action<object, object> observer)
    {
        _observers.TryGetValue(name, out var list);
        _observers[name] = list + observer;
    }

    public void Post(string name, object sender, object data)
    {
        if (_observers.TryGetValue(name, out var list)) list?.Invoke(sender, data);
    }
}
}
