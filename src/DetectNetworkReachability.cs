/*
 * Singleton component that polls Application.internetReachability each frame and broadcasts a
 * pooled NetworkReachabilityEvent when it changes. On request, it also pings an address to confirm
 * real internet access. ExecuteAfterPing starts or joins a ping through PingReachability, then
 * yields until PingCompletedCallback clears the shared ping field, and finally reports
 * InternetAvailable. That field is both the pending flag and the identity of the current request,
 * so the callback can recognise a replaced ping as stale.
 */
using UnityEngine;
using System.Collections;
using System.Net.NetworkInformation;
using System.Threading;
using UnityEngine.Networking;

/// <summary>
/// DetectNetworkReachability detects changes of the device's internet reachability status
/// and can ping an address to confirm that the internet is available.
/// </summary>
[AddComponentMenu("ELBERO/General/DetectNetworkReachability")]
public class DetectNetworkReachability : MonoBehaviourSingleton<DetectNetworkReachability>
{
    /// <summary>
    /// Allow to confirm connection over the carrier data network. If false, the ping to the server will be cancel.
    /// </summary>
    [SerializeField]
    bool allowCarrierDataNetwork = false;

    /// <summary>
    /// Starts at the enum's default value, so the first frame sends an event only if the current
    /// reachability differs from it.
    /// </summary>
    NetworkReachability lastReachability;
    Coroutine detectCoroutine = null;

    System.Net.NetworkInformation.Ping ping = null;
    float pingStartTime = 0;
    [SerializeField]
    string pingAddress = "8.8.8.8";
    [SerializeField]
    int timeOut = 5000;

    /// <summary>
    /// True from the moment a ping is sent until its callback, or a newer request with an explicit
    /// address, clears the field.
    /// </summary>
    public bool IsPending
    {
        get { return ping != null; }
    }

    public bool InternetAvailable
    {
        get;
        private set;
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        InternetAvailable = false;
        detectCoroutine = Coroutine.Create(DetectReachability());
    }

    protected override void OnDestroy()
    {
        if (detectCoroutine != null)
        {
            detectCoroutine.KillCoroutine();
            detectCoroutine = null;
        }
        base.OnDestroy();
    }

    /// <summary>
    /// Call this method "executeAfter" to be process after a network check.
    /// </summary>
    public IEnumerator ExecuteAfterPing(string pingAddress = null, System.Action<bool> onComplete = null)
    {
        // An explicit address abandons any ping already in flight: clearing the field makes that
        // ping's callback treat it as stale, and the new ping starts at once.
        if (pingAddress != null)
        {
            ping = null;
            InternetAvailable = false;
            PingReachability(pingAddress);
        }
        else
        {
            PingReachability();
        }

        // This loop also ends at once when no ping was started because the network is unusable,
        // and onComplete then receives false.
        while (IsPending)
        {
            yield return null;
        }
        if (onComplete != null)
        {
            onComplete(InternetAvailable);
        }
    }

    void PingReachability(string pingAddress = null)
    {
        if (!IsPending)
        {
            bool canUseNetwork = true;
            // Carrier data counts as usable only if allowCarrierDataNetwork is set, and any value
            // not listed leaves the network usable.
            switch (Application.internetReachability)
            {
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    canUseNetwork = allowCarrierDataNetwork;
                    break;
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    break;
                case NetworkReachability.NotReachable:
                    canUseNetwork = false;
                    break;
            }

            if (!canUseNetwork)
            {
                InternetAvailable = false;
                return;
            }

            AutoResetEvent waiter = new AutoResetEvent(false);

            ping = new System.Net.NetworkInformation.Ping();

            ping.PingCompleted += PingCompletedCallback;

            string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
            byte[] buffer = System.Text.Encoding.ASCII.GetBytes(data);

            PingOptions options = new PingOptions(64, true);

            // The parameter overrides the serialized pingAddress when one is given, and timeOut is
            // in milliseconds. The wait handle travels as user state so the callback can dispose
            // it.
            ping.SendAsync(pingAddress ?? this.pingAddress, timeOut, buffer, options, waiter);
        }
    }

    private void PingCompletedCallback(object sender, PingCompletedEventArgs e)
    {
        ((AutoResetEvent)e.UserState).Dispose();

        // A ping replaced by a newer one is only released; its result is stale.
        if (sender != ping)
        {
            ((System.Net.NetworkInformation.Ping)sender).Dispose();
            return;
        }

        // A failure is logged and marks the internet unavailable; if a reply object is present
        // anyway, its status below still decides the result.
        if (e.Cancelled || e.Error != null)
        {
            Debug.LogError(e.Error ==null ? "ping cancelled" : "Ping failed: " + e.Error.ToString());
            InternetAvailable = false;
        }

        PingReply reply = e.Reply;
        if (reply != null)
        {
            InternetAvailable = reply.Status == IPStatus.Success;
        }     

        // Clearing the field ends IsPending, which releases any ExecuteAfterPing loop waiting on
        // this ping.
        ping.Dispose();
        ping = null;
    }

    IEnumerator DetectReachability()
    {
        while (true)
        {
            if (lastReachability != Application.internetReachability)
            {
                lastReachability = Application.internetReachability;
                Singleton<EventSystem>.Instance.SendEvent(ObjectPoolManager.CreateObject<NetworkReachabilityEvent>(e =>
                {
                    e.Reachability = lastReachability;
                }));
            }

            yield return null;
        }
    }
}
