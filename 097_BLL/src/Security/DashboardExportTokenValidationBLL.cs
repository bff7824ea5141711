using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using AppServer.DataContracts;
using Common.Security;

namespace BLL.Security
{
    public static class DashboardExportTokenValidationBLL
    {
        private static readonly ConcurrentDictionary<string, Tuple<long, long>> UsedNonces =
            new ConcurrentDictionary<string, Tuple<long, long>>();

        private const int IdempotentReplayWindowSeconds = 120;

        public static DashboardExportTokenValidationResult ValidateToken(string token)
        {
            DashboardExportTokenValidationResult result = new DashboardExportTokenValidationResult
            {
                Success = false
            };

            if (string.IsNullOrWhiteSpace(token))
            {
                result.ErrorMessage = "empty_token";
                return result;
            }

            try
            {
                string secret = ConfigParamBLL.GetOrCreateDashboardExportTokenSecret();
                ExportDashboardTokenHelper.TokenData parsed;
                if (!ExportDashboardTokenHelper.TryValidateToken(token, secret, out parsed))
                {
                    result.ErrorMessage = "invalid_or_expired";
                    return result;
                }

                if (!TryConsumeNonce(parsed.Nonce, parsed.ExpUnixSeconds))
                {
                    result.ErrorMessage = "replay";
                    return result;
                }

                result.Success = true;
                result.UserName = parsed.UserName;
                result.Sid = parsed.Sid;
                return result;
            }
            catch (Exception ex)
            {
                Common.Log.Error("Dashboard export token validation failed.", ex);
                result.ErrorMessage = "internal_error";
                return result;
            }
        }

        private static bool TryConsumeNonce(string nonce, long expUnixSeconds)
        {
            if (string.IsNullOrWhiteSpace(nonce))
            {
                return false;
            }

            long unixNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

            // Remove expired replay entries opportunistically.
            foreach (KeyValuePair<string, Tuple<long, long>> kv in UsedNonces)
            {
                if (kv.Value.Item1 <= unixNow)   // Item1 = ExpiryUnix
                {
                    Tuple<long, long> removed;
                    UsedNonces.TryRemove(kv.Key, out removed);
                }
            }

            Tuple<long, long> currentNonce;
            if (UsedNonces.TryGetValue(nonce, out currentNonce))
            {
                // Block instantly if the token is truly expired by its declared exp field.
                if (currentNonce.Item1 <= unixNow)
                {
                    return false;
                }

                // A previously-consumed nonce can be replayed ONLY within the idempotency
                // window, and ONLY if it hasn't expired yet.
                // Item1 = ExpiryUnix, Item2 = ConsumedUnix
                return (unixNow - currentNonce.Item2) <= IdempotentReplayWindowSeconds;   // Item2 = ConsumedUnix
            }

            // New nonce — store expiry (as stated) and consumption time.
            if (UsedNonces.TryAdd(nonce, Tuple.Create(expUnixSeconds, unixNow)))
            {
                return true;
            }

            // Race condition safeguard: If two concurrent threads tried to add at once.
            if (UsedNonces.TryGetValue(nonce, out currentNonce))
            {
                // Same checks as above — replay the logic for the concurrent thread.
                if (currentNonce.Item1 <= unixNow)
                {
                    return false;
                }

                return (unixNow - currentNonce.Item2) <= IdempotentReplayWindowSeconds;
            }

            return false;
        }
    }
}
