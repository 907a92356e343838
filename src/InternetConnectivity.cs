/*
 * Keeps a persistent background object that polls the platform's reachability flag about every
 * four seconds and records when the device went offline. Create must be called to spawn it, and
 * repeat calls do nothing. OfflineTime then reports seconds spent offline, while Online reads the
 * flag directly without waiting for a poll.
 */
using System;
using System.Collections;
using UnityEngine;

public class InternetConnectivity : MonoBehaviour
{
    public static string addressToPing = "8.8.8.8";
    public static bool created = false;
    static bool online = true;
    public static DateTime offlineSince = DateTime.MaxValue;

    public static void Create()
    {
        if (created)
            return;

        GameObject myGameObject = new GameObject();
        myGameObject.name = "InternetConnectivity";
        DontDestroyOnLoad(myGameObject);
        myGameObject.AddComponent<InternetConnectivity>();
        InternetConnectivity.created = true;
    }

    void Awake()
    {
        StartCoroutine(CheckConnection());
    }

    public static bool Online { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

    IEnumerator CheckConnection()
    {

        while (true)
        {
            DateTime startPingTime = DateTime.Now;
            bool nowOnline = online;
            nowOnline = Application.internetReachability != NetworkReachability.NotReachable;

            if (online && !nowOnline)
                offlineSince = DateTime.Now;
            online = nowOnline;
            // Subtracts the time this pass took, so passes start about four seconds apart.
            yield return new WaitForSeconds(4 - (float)(DateTime.Now - startPingTime).TotalSeconds);
        }
    }

    public static double OfflineTime()
    {
        // Returns 0 while the last poll saw a connection, or before any online-to-offline change
        // was recorded.
        if (online)
            return 0;
        if (offlineSince == DateTime.MaxValue)
            return 0;
        return (DateTime.Now - offlineSince).TotalSeconds;
    }
}
