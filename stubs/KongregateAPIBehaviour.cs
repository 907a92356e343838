// Stand-in for the Kongregate web API wrapper (not the real SDK): the API is ready at once; the user is the settings
// username, userId and gameAuthToken, a guest (not signed in) while userId is empty, as it is by default. Its object is
// kept across scene loads, as the real wrapper's is.
using System;
using UnityEngine;

public class KongregateAPIBehaviour : MonoBehaviour
{
	public static KongregateAPIBehaviour instance;

	public string username;
	public string userId;
	public string gameAuthToken;
	public Action onLoginAction;

	public static void Init()
	{
		if (instance == null)
		{
			instance = new GameObject("KongregateAPI").AddComponent<KongregateAPIBehaviour>();
			DontDestroyOnLoad(instance);
		}
	}

	public void InitAPI(Action onReady)
	{
		onReady();
	}

	public bool IsGuest()
	{
		return string.IsNullOrEmpty(userId);
	}
}
