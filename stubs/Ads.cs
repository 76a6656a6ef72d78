// Stand-in for the ad SDK (GBNHZshow, GBNHZinit) and the analytics SDK (LANRIDORFlurry). No ads
// are served here: a shown placement and each analytics event are logged, and load listeners are
// told on a later frame that nothing loaded.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GBNHZshow
{
    public static readonly GBNHZshow Instance = new GBNHZshow();

    public void Show(string placement) { Debug.Log("Ad: " + placement); }
}

public static class GBNHZinit
{
    static readonly List<Action<bool>> listeners = new List<Action<bool>>();

    public static void AddOnLoadListener(Action<bool> listener)
    {
        listeners.Add(listener);
        Engine.Later(() => { if (listeners.Contains(listener)) listener(false); });
    }

    public static void RemoveOnLoadListener(Action<bool> listener) { listeners.Remove(listener); }
}

public class LANRIDORFlurry
{
    public static readonly LANRIDORFlurry Instance = new LANRIDORFlurry();

    public void pSetEventStr(string eventName) { Debug.Log("Event: " + eventName); }
    public void pSetEventKeyVal(string key, string value) { Debug.Log("Event: " + key + " = " + value); }
    public void pSetEventNameKeyVal(string eventName, string key, string value) { Debug.Log("Event: " + eventName + ", " + key + " = " + value); }
}
