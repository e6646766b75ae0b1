/*
 * Base of the game's typed events: each event type keeps its own listeners, and Raise hands the
 * raised instance to every one of them.
 */
using System;

public abstract class GEvent<T> where T : GEvent<T>
{
    static event Action<T> listeners;

    public static void AddListener(Action<T> listener) { listeners += listener; }
    public static void RemoveListener(Action<T> listener) { listeners -= listener; }

    public void Raise()
    {
        if (listeners != null) listeners((T)this);
    }
}
