// Stand-in for the NotificationCenter script: a notification is sent by name, with itself as the
// value, as a message to each observer that is still alive.
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter {

    public class Notification {
        public GameObject Sender { get; private set; }
        public string Name { get; private set; }
        public object Data { get; private set; }

        public static Notification Create(GameObject sender, string name, object data = null) {
            return new Notification { Sender = sender, Name = name, Data = data };
        }
    }

    private static readonly NotificationCenter defaultCenter = new NotificationCenter();
    private readonly Dictionary<string, List<GameObject>> observers = new Dictionary<string, List<GameObject>>();

    public static NotificationCenter DefaultCenter {
        get { return defaultCenter; }
    }

    public void AddObserver(GameObject observer, string name) {
        List<GameObject> list;
        if (!observers.TryGetValue(name, out list)) observers[name] = list = new List<GameObject>();
        if (!list.Contains(observer)) list.Add(observer);
    }

    public void RemoveObserver(GameObject observer, string name) {
        List<GameObject> list;
        if (observers.TryGetValue(name, out list)) list.Remove(observer);
    }

    public void PostNotification(GameObject sender, string name, object data = null) {
        PostNotification(Notification.Create(sender, name, data));
    }

    public void PostNotification(Notification notification) {
        List<GameObject> list;
        if (!observers.TryGetValue(notification.Name, out list)) return;
        list.RemoveAll(o => o == null);
        foreach (GameObject observer in list.ToArray()) {
            if (observer != null) observer.SendMessage(notification.Name, notification);
        }
    }
}
