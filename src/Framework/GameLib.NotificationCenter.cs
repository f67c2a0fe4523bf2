// In-process notices by name: Post calls every observer of that name.
using System;
using System.Collections.Generic;

namespace GameLib.NotificationCenter
{
    public class NotificationCenter
    {
        public static NotificationCenter Default => SingletonData<NotificationCenter>.Instance;

        /// <summary>
        /// One multicast delegate per name, holding every observer added under it in the order
        /// added.
        /// </summary>
        readonly Dictionary<string, Action<object, object>> _observers = new Dictionary<string, Action<object, object>>();

        public void AddObserver(string name, Action<object, object> observer)
        {
            Action<object, object> list;
            _observers.TryGetValue(name, out list);
            // For a new name TryGetValue leaves list null, and null plus the observer is just the
            // observer; adding the same observer twice makes it run twice per post.
            _observers[name] = list + observer;
        }

        public void Post(string name, object sender, object data)
        {
            Action<object, object> list;
            if (_observers.TryGetValue(name, out list))
            {
                list(sender, data);
            }
        }
    }
}
