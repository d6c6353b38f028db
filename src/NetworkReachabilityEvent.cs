using UnityEngine;

/// <summary>
/// Sent when the device's internet reachability changes.
/// </summary>
public class NetworkReachabilityEvent
{
	/// <summary>
	/// Gets or sets the new reachability.
	/// </summary>
	public NetworkReachability Reachability { get; set; }
}
