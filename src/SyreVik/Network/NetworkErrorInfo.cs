/*
 * Carries the error code and text given to a failed request's callback.
 */
namespace SyreVik.Network {
	public class NetworkErrorInfo {
		public NetworkErrorCode Code;
		public string Desc;
	}
}
