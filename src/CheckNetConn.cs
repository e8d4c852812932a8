/*
 * Refreshes isConnected every frame from Application.internetReachability; other code reads it
 * through the static instance.
 */
using UnityEngine;

public class CheckNetConn : MonoBehaviour
{
    public static CheckNetConn instance;

    public bool isConnected;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        isConnected = Application.internetReachability != NetworkReachability.NotReachable;
    }
}
