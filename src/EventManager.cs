using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// String-keyed message bus. Three kinds of names share it: the MyEventsNames constants, the game
/// state indices as decimal strings ("0", "1", ...) and the names of tapped objects. A listener
/// gets the event name itself and the isHeroMadeEvent flag exactly as they were triggered.
/// The storage is static, so the bus works before any Awake and while objects are destroyed.
/// </summary>
public static class EventManager
{
    private static Dictionary<string, List<UnityAction<string, bool>>> eventDictionary = new Dictionary<string, List<UnityAction<string, bool>>>();

    public static void StartListening(string eventName, UnityAction<string, bool> listener)
    {
        if (eventName == null || listener == null)
        {
            return;
        }

        List<UnityAction<string, bool>> listeners;
        if (!eventDictionary.TryGetValue(eventName, out listeners))
        {
            listeners = new List<UnityAction<string, bool>>();
            eventDictionary.Add(eventName, listeners);
        }
        listeners.Add(listener);
    }

    /// <summary>
    /// Removes every registration of this listener under the name. Called from OnDisable during
    /// scene unload and quit, so an unknown name or listener does nothing and never throws.
    /// </summary>
    public static void StopListening(string eventName, UnityAction<string, bool> listener)
    {
        if (eventName == null || listener == null)
        {
            return;
        }

        List<UnityAction<string, bool>> listeners;
        if (eventDictionary.TryGetValue(eventName, out listeners))
        {
            listeners.RemoveAll(l => l == listener);
            if (listeners.Count == 0)
            {
                eventDictionary.Remove(eventName);
            }
        }
    }

    /// <summary>
    /// Calls the listeners at once, over a copy of the list, so a listener may subscribe or
    /// unsubscribe during the dispatch; such changes count from the next trigger. A name nobody
    /// listens to does nothing.
    /// </summary>
    public static void TriggerEvent(string eventName, bool isHeroMadeEvent)
    {
        if (eventName == null)
        {
            return;
        }

        List<UnityAction<string, bool>> listeners;
        if (eventDictionary.TryGetValue(eventName, out listeners))
        {
            UnityAction<string, bool>[] snapshot = listeners.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                snapshot[i](eventName, isHeroMadeEvent);
            }
        }
    }
}
