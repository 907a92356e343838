// Stand-in for BestHTTP's HTTPUpdateDelegator (not the real library): the behaviour HTTPManager.Setup creates; no requests are pumped here.
using UnityEngine;

namespace BestHTTP
{
	public sealed class HTTPUpdateDelegator : MonoBehaviour
	{
		public static HTTPUpdateDelegator Instance { get; internal set; }
	}
}
