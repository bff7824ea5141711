/*
 * Caches a token from the supplied delegate and refetches it once more than 180 seconds have
 * passed; the first call fetches, because the last-refresh time starts at DateTime.MinValue.
 */
#region

using System;
using System.Threading;

#endregion

namespace Selrifen.Rubrik.Api
{
	public class BearerAuthenticatorApi
	{
		private string _token;
		private DateTime _lastRefresh;
		private readonly object _lock = new object();
		private const int MAX_REFRESH_TOKEN_SEC = 180;
		private readonly Func<string> _getToken;

		public BearerAuthenticatorApi(Func<string> getToken)
		{
			_getToken = getToken;
		}

		private bool _hasToUpdate()
		{
			var timeDiff = DateTime.UtcNow.Subtract(_lastRefresh);
			return timeDiff.TotalSeconds > MAX_REFRESH_TOKEN_SEC;
		}

		public string GetToken()
		{
			if (_hasToUpdate())
			{
				lock (_lock)
				{
					// Checked again under the lock so that threads queued behind a refresh do not
					// call the delegate a second time.
					if (_hasToUpdate())
					{
						var token = _getToken();
						Interlocked.Exchange(ref _token, token);
						_lastRefresh = DateTime.UtcNow;
					}
				}
			}

			return _token;
		}
	}
}
