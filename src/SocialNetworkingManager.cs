/*
 * Gives the game one static entry point to Facebook and Twitter plugins that are reached only by
 * name. Each plugin type is looked up with Type.GetType, and its methods, properties and events
 * are called through reflection, so most calls do nothing, or return false or null, when that type
 * is not loaded. Initialize sets up both plugins and binds plugin events to the private handlers
 * here by name. Twitter work runs in coroutines that take turns through the shared _loginStatus
 * field, which the Twitter_ handlers move out of PendingLogin when the plugin reports a result.
 * Facebook session changes reach callers through OnFacebookSessionOpened and
 * OnFacebookSessionClosed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;


public static class SocialNetworkingManager
{
    /// <summary>
    /// Raised by HandleSessionOpenedEvent, which InitFacebook binds to the manager type's
    /// sessionOpenedEvent; it never fires if InitFacebook did not run or the manager type was not
    /// found.
    /// </summary>
    public static event Action OnFacebookSessionOpened;
    /// <summary>
    /// Raised only by LogoutFromFacebook, right after the plugin's logout call returns, and not by
    /// any plugin event.
    /// </summary>
    public static event Action OnFacebookSessionClosed;

    /// <summary>
    /// States of the Twitter flow held in _loginStatus; the Facebook members neither read nor write
    /// it.
    /// </summary>
    public enum LoginStatus {
        None,
        PendingInitialization,
        Initialized,
        PendingLogin,
        SessionOpened,
        PendingReauthorization,
        LoggedIn,
        FailedLogin,
    }

    /// <summary>
    /// Cached delegate to the platform type's static isSessionValid, built on first use of
    /// IsFacebookSessionValid; while it stays null the lookup is repeated on each read.
    /// </summary>
    private static Func<bool> isSessionValidMethod;

    #region Facebook Properties
    /// <summary>
    /// Returns false when the platform type or its isSessionValid delegate is unavailable, so
    /// callers treat an absent plugin as having no session.
    /// </summary>
    public static bool IsFacebookSessionValid {
        get {
            var platformFacebook = GetPlatformFacebookType();
            if (platformFacebook != null) {

                if (isSessionValidMethod == null) {
                    isSessionValidMethod = platformFacebook.CreateMethodDelegate<Func<bool>>(null, "isSessionValid", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                }

                if (isSessionValidMethod != null) {
                    return isSessionValidMethod();
                }
            }

            return false;
        }
    }

    public static bool IsFacebookPluginPresent {
        get { return GetPlatformFacebookType() != null; }
    }

    #endregion


    #region Twitter Properties

    public static bool IsTwitterPluginPresent
    {
        get { return GetTwitterPlatformType() != null; }
    }

    /// <summary>
    /// Looks up the static isLoggedIn on every read, without caching, and unboxes its bool result;
    /// false when the platform type is not loaded.
    /// </summary>
    public static bool IsTwitterLoggedIn
    {
        get
        {
            var twitterType = GetTwitterPlatformType();
            if (twitterType != null)
            {
                var inMethod = twitterType.GetMethod("isLoggedIn", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

                // Invoke method on instance.
                return (bool) inMethod.Invoke(null, null); //static method, instance = null
            }

            return false;
        }
    }

    #endregion



    #region Helper class methods

    /// <summary>
    /// Type.GetType with an assembly-qualified name returns null rather than throwing when the type
    /// or assembly is missing, which the null checks throughout this class rely on.
    /// </summary>
    static Type GetFacebookType() {
        return Type.GetType("Prime31.Facebook,Assembly-CSharp-firstpass");
    }

    /// <summary>
    /// Resolves the singleton through the static instance property's getter, then calls the named
    /// public instance method on it with the arguments in order and returns its result; returns
    /// null without calling anything when the type is not loaded. The method is found by name
    /// alone, so a name with several overloads needs the Type[] overload below.
    /// </summary>
    static object InvokeOnFacebookInstance(string methodName, params object[] parameter) {
        var facebookType = GetFacebookType();
        if (facebookType != null) {
            var propInfo = facebookType.GetProperty("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            var getInstanceMethod = propInfo.GetGetMethod();
            var instanceObj = getInstanceMethod.Invoke(null, null); //static method, instance = null

            var inMethod = facebookType.GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

            // Invoke method on instance.
            return inMethod.Invoke(instanceObj, parameter);
        }

        return null;
    }

    /// <summary>
    /// Same as the overload above, but the Type[] selects the exact overload by parameter types, as
    /// FacebookLike does for graphRequest(string, string, Dictionary&lt;string, string&gt;).
    /// </summary>
    static object InvokeOnFacebookInstance(string methodName, Type[] types, params object[] parameter) {
        var facebookType = GetFacebookType();
        if (facebookType != null) {
            var propInfo = facebookType.GetProperty("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            var getInstanceMethod = propInfo.GetGetMethod();
            var instanceObj = getInstanceMethod.Invoke(null, null); //static method, instance = null

            var inMethod = facebookType.GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, types);


            // Invoke method on instance.
            return inMethod.Invoke(instanceObj, parameter);
        }

        return null;
    }

    static Type GetPlatformFacebookType() {
        return Type.GetType("Prime31.FacebookAndroid,Assembly-CSharp-firstpass");
    }

    static Type GetFacebookComboType() {
        return Type.GetType("Prime31.FacebookBinding,Assembly-CSharp-firstpass");
    }

    static Type GetFacebookManagerType() {
        return Type.GetType("Prime31.FacebookManager,Assembly-CSharp-firstpass");
    }


    static Type GetTwitterPlatformType()
    {
        return Type.GetType("Prime31.TwitterAndroid,Assembly-CSharp-firstpass");
    }

    #endregion





    #region SocialNetworkingManager

    /// <summary>
    /// Facebook is set up first, then Twitter with the key and secret read from
    /// RuntimePlayerSettings, each an empty string when not configured.
    /// </summary>
    public static void Initialize()
    {
        InitFacebook();
        InitTwitter(elbeRo.RuntimePlayerSettings.Get("twitterKey", string.Empty),
            elbeRo.RuntimePlayerSettings.Get("twitterSecret", string.Empty));
    }
    #endregion    



    #region Facebook

    /// <summary>
    /// Found by InitFacebook through reflection as a private static method of exactly this name;
    /// renaming it breaks the binding at run time.
    /// </summary>
    static void HandleSessionOpenedEvent() {
        if(OnFacebookSessionOpened != null) {
            OnFacebookSessionOpened();
        }
    }

    /// <summary>
    /// Binds the session-opened handler first, then calls the platform's static init with true and
    /// setSessionLoginBehavior with 1; each half is skipped with a logged error when its type is
    /// missing, without stopping the other.
    /// </summary>
    public static void InitFacebook()
    {
        var managerType = GetFacebookManagerType();
        if (managerType != null) {
            var eventInfo = managerType.GetEvent("sessionOpenedEvent", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

            // A null first argument makes a delegate over the static handler, typed to the event's
            // own handler type.
            var eventHandler = Delegate.CreateDelegate(eventInfo.EventHandlerType, null, typeof(SocialNetworkingManager).GetMethod("HandleSessionOpenedEvent", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));
            eventInfo.AddEventHandler(null, eventHandler);
        } else {
            Debug.LogError("Facebook manager not present");
        }


        var platformType = GetPlatformFacebookType();
        if(platformType != null) {
            var inMethod = platformType.GetMethod("init", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            inMethod.Invoke(null, new object[] { true });

            inMethod = platformType.GetMethod("setSessionLoginBehavior", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            inMethod.Invoke(null, new object[] { 1 });
        } else {
            Debug.LogError("Facebook plugin not present");
        }
    }

    /// <summary>
    /// Status becomes Initialized only when the platform type is loaded; otherwise it keeps its
    /// value, starting at None, and LoginToTwitter then reports false.
    /// </summary>
    public static void InitTwitter(string twitterKey, string twitterSecret)
    {
        var platformType = GetTwitterPlatformType();
        if (platformType != null)
        {
            var inMethod = platformType.GetMethod("init", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            inMethod.Invoke(null, new object[]  { twitterKey, twitterSecret });
            _loginStatus = SocialNetworkingManager.LoginStatus.Initialized;
        }

        // Each static result event of the plugin's TwitterManager is bound to the Twitter_ handler
        // of the same name, once even if InitTwitter runs again.
        var managerType = Type.GetType("Prime31.TwitterManager,Assembly-CSharp-firstpass");
        if (managerType != null)
        {
            foreach (var eventName in new[] { "loginSucceededEvent", "loginFailedEvent", "postSucceededEvent", "postFailedEvent", "requestSucceededEvent", "requestFailedEvent" })
            {
                var eventInfo = managerType.GetEvent(eventName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                // The handler name is the event name with a Twitter_ prefix, e.g. loginFailedEvent
                // binds Twitter_loginFailedEvent, so each of those private handlers must keep its
                // exact name.
                var eventHandler = Delegate.CreateDelegate(eventInfo.EventHandlerType, typeof(SocialNetworkingManager).GetMethod("Twitter_" + eventName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));
                eventInfo.RemoveEventHandler(null, eventHandler);
                eventInfo.AddEventHandler(null, eventHandler);
            }
        }
    }


    /// <summary>
    /// Uses an empty permission list; the session check is repeated inside the overload.
    /// </summary>
    public static void LoginToFacebook()
    {
        if (!IsFacebookSessionValid)
            LoginToFacebook(new string[0]);
    }

    /// <summary>
    /// Starts a read-permission login only when no valid session exists, so calling it while logged
    /// in does nothing.
    /// </summary>
    public static void LoginToFacebook(string[] permissions)
    {
        if (!IsFacebookSessionValid)
        {
            var platformType = GetPlatformFacebookType();
            if (platformType != null)
            {
                var method = TypeExtension.GetMethod(platformType, "loginWithReadPermissions", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public, new Type[] { typeof(string[]) });
                if (method != null) {
                    // Wrapping the array in another array passes it as the single string[]
                    // argument; passing permissions directly would make its elements the argument
                    // list.
                    method.Invoke(null, new[] { permissions });
                }
            }
        }
    }

    public static void LogoutFromFacebook()
    {
        var platformType = GetPlatformFacebookType();
        if (platformType != null)
        {
            var method = platformType.GetMethod("logout", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            method.Invoke(null, null);

            if(OnFacebookSessionClosed != null) {
                OnFacebookSessionClosed();
            }
        }
    }
    #endregion

    #region Twitter
    /// <summary>
    /// Returns at once; onComplete later receives true only when the coroutine ends with status
    /// LoggedIn.
    /// </summary>
    public static void LoginToTwitter(Action<bool> onComplete)
    {
        Coroutine.Create(LoginToTwitter_Internal(onComplete));
    }

    static IEnumerator LoginToTwitter_Internal(Action<bool> onComplete)
    {
        // Waits out any initialization still in progress before the status is checked.
        while (_loginStatus == SocialNetworkingManager.LoginStatus.PendingInitialization)
            yield return null;

        // Only Initialized starts a login: a status already LoggedIn reports true at once, while
        // None, as after InitTwitter found no plugin, reports false.
        if (_loginStatus == SocialNetworkingManager.LoginStatus.Initialized)
        {
            if (!IsTwitterLoggedIn)
            {
                var platformType = GetTwitterPlatformType();
                if (platformType != null)
                {
                    // PendingLogin is set before the dialog opens; Twitter_loginSucceededEvent
                    // moves it to LoggedIn and Twitter_loginFailedEvent back to Initialized,
                    // ending the wait below.
                    _loginStatus = SocialNetworkingManager.LoginStatus.PendingLogin;
                    var method = platformType.GetMethod("showLoginDialog", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                    method.Invoke(null, null);
                }
                else
                {
                    _loginStatus = SocialNetworkingManager.LoginStatus.FailedLogin;
                }
            }
            else {
                _loginStatus = SocialNetworkingManager.LoginStatus.LoggedIn;
            }
        }

        while (_loginStatus == SocialNetworkingManager.LoginStatus.PendingLogin)
        {
            yield return null;
        }

        if (onComplete != null)
        {
            onComplete(_loginStatus == SocialNetworkingManager.LoginStatus.LoggedIn);
        }
    }

    public static void PostTwitterUpdate(string update)
    {
        Debug.Log("Twitter: posting update: " + update);
        Coroutine.Create(PostTwitterUpdate_Internal(update));
    }

    static IEnumerator PostTwitterUpdate_Internal(string update)
    {
        // The post, image and follow coroutines use PendingLogin as a busy flag: each waits while
        // it is set, then sets it itself, so later calls queue behind it until a post or request
        // result handler clears it.
        while (_loginStatus == SocialNetworkingManager.LoginStatus.PendingLogin)
            yield return null;
        
        var platformType = GetTwitterPlatformType();
        if (platformType != null)
        {
            _loginStatus = SocialNetworkingManager.LoginStatus.PendingLogin;
            var method = TypeExtension.GetMethod(platformType, "postStatusUpdate", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public, new Type[] { typeof(string) });
            method.Invoke(null, new[] { update });
        }
    }

    /// <summary>
    /// With Conditional, calls to this overload are compiled only where UNITY_ANDROID is defined;
    /// elsewhere they are removed from the calling code.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_ANDROID")]
    public static void PostTwitterUpdateWithImage(string update, byte[] image)
    {
        Coroutine.Create(PostTwitterUpdateWithImage_Internal(update, image));
    }

    static IEnumerator PostTwitterUpdateWithImage_Internal(string update, byte[] image)
    {
        while (_loginStatus == SocialNetworkingManager.LoginStatus.PendingLogin)
            yield return null;

        var platformType = GetTwitterPlatformType();
        if (platformType != null)
        {
            _loginStatus = SocialNetworkingManager.LoginStatus.PendingLogin;
            var method = TypeExtension.GetMethod(platformType, "postStatusUpdate", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public, new Type[] { typeof(string), typeof(byte[]) });
            if (method != null) {
                method.Invoke(null, new object[] { update, image });
            }
        }
    }

    /// <summary>
    /// Calls to this overload are kept only where UNITY_IPHONE or UNITY_IOS is defined.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_IPHONE")]
    [System.Diagnostics.Conditional("UNITY_IOS")]
    public static void PostTwitterUpdateWithImage(string update, string pathToImage)
    {
        Coroutine.Create(PostTwitterUpdateWithImage_Internal(update, pathToImage));
    }

    static IEnumerator PostTwitterUpdateWithImage_Internal(string update, string pathToImage)
    {
        while (_loginStatus == SocialNetworkingManager.LoginStatus.PendingLogin)
            yield return null;

        var platformType = GetTwitterPlatformType();
        if (platformType != null)
        {
            _loginStatus = SocialNetworkingManager.LoginStatus.PendingLogin;
            var method = TypeExtension.GetMethod(platformType, "postStatusUpdate", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public, new Type[] { typeof(string), typeof(string) });
            if (method != null) {
                method.Invoke(null, new object[] { update, pathToImage });
            }
        }
    }

    /// <summary>
    /// Returns at once; the outcome arrives through Twitter_requestSucceededEvent or
    /// Twitter_requestFailedEvent.
    /// </summary>
    public static void FollowOnTwitter(string screenName)
    {
        Coroutine.Create(FollowOnTwitter_Internal(screenName));
    }

    static IEnumerator FollowOnTwitter_Internal(string screenName)
    {
        while (_loginStatus == SocialNetworkingManager.LoginStatus.PendingLogin)
            yield return null;

        // The screen_name entry is sent as the request parameter of the POST to the
        // friendships/create path.
        var dict = new Dictionary<string, string>();
        dict.Add("screen_name", screenName);
        Debug.Log("Twitter: request - start following: " + screenName);

        var platformType = GetTwitterPlatformType();
        if (platformType != null)
        {
            _loginStatus = SocialNetworkingManager.LoginStatus.PendingLogin;
            var method = platformType.GetMethod("performRequest", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (method != null) {
                method.Invoke(null, new object[] { "POST", "1.1/friendships/create.json", dict });
            }
        }
    }
    #endregion



    #region Facebook

    /// <summary>
    /// Calls postMessage on the Facebook singleton with the message and callback in that order;
    /// nothing is called when the type is missing.
    /// </summary>
    public static void PostFacebookMessage(string message, Action<string, object> onCompleted) {
        InvokeOnFacebookInstance("postMessage", message, onCompleted);
    }

    /// <summary>
    /// Calls the corresponding dialog.
    /// </summary>
    /// <param name="dialogType">Dialog type.</param>
    /// <param name="parameters">Parameters.</param>
    /// <remarks>See https://developers.facebook.com/docs/sharing/android </remarks>
    public static void ShowFacebookShowDialog(string dialogType, Dictionary<string, string> parameters) {
        // Dialog type and parameters are passed unchanged to the platform's static showDialog.
        var platformType = GetPlatformFacebookType();
        if (platformType != null)
        {
            // showdialog(dialog, parameters)
            var method = platformType.GetMethod("showDialog", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            method.Invoke(null, new object[] { dialogType, parameters });
        }
    }

    public static void ShowFacebookShareDialog(Dictionary<string, object> parameters) {
        var platformType = GetPlatformFacebookType();
        if (platformType != null)
        {
            // showFacebookShareDialog(param)
            var method = platformType.GetMethod("showFacebookShareDialog", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            method.Invoke(null, new object[] { parameters });
        }
    }

    public static void PostFacebookMessageWithLink(string message, string link, string linkName, Action<string, object> onCompleted) {
        InvokeOnFacebookInstance("postMessageWithLink", message, link, linkName, onCompleted);
    }

    public static void PostFacebookMessageWithLinkAndLinkToImage(string message, string link, string linkName, string imageLink, string imageCaption, Action<string, object> onCompleted) {
        InvokeOnFacebookInstance("postMessageWithLinkAndLinkToImage", message, link, linkName, imageLink, imageCaption, onCompleted);
    }

    /// <summary>
    /// Posts to the user's og.likes graph path with the target as the object parameter, e.g. user
    /// id 42 gives the path 42/og.likes.
    /// </summary>
    public static void FacebookLike(string userFBId, string target)
    {
        var dict = new Dictionary<string, string>() { { "object", target } };

        InvokeOnFacebookInstance("graphRequest", 
            new Type[] { typeof(string), typeof(string), typeof(Dictionary<string, string>) },
            string.Format("{0}/og.likes", userFBId), "POST", dict);
    }

    /// <summary>
    /// The score is boxed as an int and onComplete may be null; both go to postScore unchanged.
    /// </summary>
    public static void FacebookPostScore(int score, Action<bool> onComplete = null)
    {
        InvokeOnFacebookInstance("postScore", score, onComplete);
    }

    #endregion



    #region Twitter

    /// <summary>
    /// Returning to Initialized ends the login wait with false and lets a later login try again.
    /// </summary>
    static void Twitter_loginFailedEvent(string error)
	{
        _loginStatus = SocialNetworkingManager.LoginStatus.Initialized;
		Debug.LogError( error );
	}


	/// <summary>
	/// Ends the login wait with LoggedIn, which LoginToTwitter_Internal reports as true.
	/// </summary>
	static void Twitter_loginSucceededEvent(string userName)
	{
        _loginStatus = SocialNetworkingManager.LoginStatus.LoggedIn;
	}
	

	/// <summary>
	/// Post and request results end the PendingLogin wait of the other Twitter coroutines; a
	/// failure returns to Initialized, so a later login checks the session again.
	/// </summary>
	static void Twitter_postFailedEvent(string error)
	{
        _loginStatus = SocialNetworkingManager.LoginStatus.Initialized;
		Debug.LogError( error );
	}


	static void Twitter_postSucceededEvent( object obj )
	{
        _loginStatus = SocialNetworkingManager.LoginStatus.LoggedIn;
		Debug.Log( "Twitter: post update successful!" );
	}


	static void Twitter_requestFailedEvent(string error)
	{
        _loginStatus = SocialNetworkingManager.LoginStatus.Initialized;
		Debug.LogError( error );
	}


	/// <summary>
	/// Besides clearing the busy flag, logs the returned object through the plugin's
	/// Utils.logObject when that type is loaded.
	/// </summary>
	static void Twitter_requestSucceededEvent( object obj )
	{
        _loginStatus = SocialNetworkingManager.LoginStatus.LoggedIn;
		Debug.Log( "Twitter: request successful!" );

        var type = System.Type.GetType("Prime31.Utils,Assembly-CSharp-firstpass");
        if (type != null) {
            var inMethod = type.GetMethod("logObject", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            inMethod.Invoke(null, new object[] { obj });
        }
	}

    #endregion



    /// <summary>
    /// Same value as IsFacebookSessionValid, exposed as a method.
    /// </summary>
    public static bool IsFacebookLoggedIn() {
        return IsFacebookSessionValid;
    }

    /// <summary>
    /// Shared by all Twitter coroutines and handlers; it stays None until InitTwitter finds the
    /// plugin.
    /// </summary>
    static SocialNetworkingManager.LoginStatus _loginStatus = SocialNetworkingManager.LoginStatus.None;
}
