// Stand-in for the rating plug-in (UniRate): no store page can be opened here, so the request is logged.
using UnityEngine;

public class UniRate
{
    public static UniRate Instance { get; } = new UniRate();
    public void RateIfNetworkAvailable() => Debug.Log("Rate: no network, the store page stays closed");
}
