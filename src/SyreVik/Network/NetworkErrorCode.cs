/*
 * Numeric codes for network failures, each given an explicit, non-consecutive value.
 */
namespace SyreVik.Network {
	public enum NetworkErrorCode {
		ERR_WWW = 1,
		ERR_DESERIALIZE_JSON = 2,
		ERR_NEED_LOGIN = 150,
	}
}
