/*
 * Verifies a purchase receipt. Whitelisted bundle IDs pass at once; otherwise the Base64 payload
 * wrapper is unpacked, the transaction ID is checked, and a Base64-encoded JSON request is sent by
 * PUT to the server. The server's code, or ERROR_SERVER_INTERNAL on a transport error, goes to the
 * stored callback. A coroutine polls the shared _receiptResposeCode and reports
 * ERROR_SERVER_INTERNAL after ten seconds. Because the callback and code live in fields, a second
 * Verify call replaces the first call's callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using Lanlezo.LaunchOps.Util;

namespace Lanlezo.Core.ServerVerifier
{
    public partial class ReceiptVerifier
    {
        /// <summary>
        /// JsonUtility serializes public fields by name, so these field names are the JSON keys the
        /// server receives.
        /// </summary>
        [Serializable]
        private class ReceiptRequest
        {
            public string bundle_id;
            public string product_id;
            public string order_id;
            public string t_id;
            public string json;
            public string signature;
            public string receipt;
        }

        [Serializable]
        private class ReceiptRespose
        {
            /// <summary>
            /// This value is cast straight to ECode, so a number outside the enum still reaches the
            /// callback, as an unnamed value.
            /// </summary>
            public int code;
            public string msg;
        }

        public enum ECode
        {
            SUCCESS = 200,

            ERR_P_UNHANDLED_EXCEPTION = 500,

            // 패키지, 프로덕트, 생성시간 체크 실패
            ERROR_PACKAGE_NAME = 801,       // 패키지네임 체크 실패 로컬
            ERROR_PRODUCT_ID = 802,         // 프로덕트아이디 체크 실패 로컬
            ERROR_TRANSACTION_ID = 803,     // 트렌젝션 아이디 비어있음
            ERROR_TIME = 804,               // 생성시간 체크 실패 로컬
            ERROR_DUPLICATED_LOCAL = 805,   //중복 검증 체크 실패 로컬
            ERROR_BYTEBREW = 806,           //바이트브루 검증 체크 실패 로컬
            ERROR_LOCAL_VALIDATION = 807,

            ERROR_DUPLICATED = 900,         // 이중 검증 시도(state 는 finish)
            ERROR_SERVER_BUNDLE_ID = 901,
            ERROR_SERVER_PRODUCT_ID = 902,
            ERROR_SERVER_ORDER_ID = 903,


            // 전혀 처리되지 않은 예외 (Exception)
            ERROR_UNHANDLED_EXCEPTION = 998,

            // 이외 서버 내부 에러
            ERROR_SERVER_INTERNAL = 999,
        }

        [Serializable]
        private class PayloadJson
        {
            public string orderId;
            public string packageName;
            public string productId;
            public string purchaseTime;
            public string purchaseToken;

            public DateTime GetUtcDateTime()
            {
                // purchaseTime is read as Unix milliseconds, so "1000" gives one second after the
                // epoch; Convert throws on non-numeric text.
                long seconds = Convert.ToInt64(purchaseTime);
                return DateTimeOffset.FromUnixTimeMilliseconds(seconds).UtcDateTime;
            }
        }

        [Serializable]
        private class Payload
        {
            public string signature;
            public string json;
        }

        /// <summary>
        /// Built from a semicolon-separated list on first use and cached for this instance's
        /// lifetime.
        /// </summary>
        private string[] _whilet_list;
        private Action<ECode> _callbackVerifyReceipt;

        /// <summary>
        /// Null while a request is pending. The completion handler sets it, which ends the polling
        /// loop.
        /// </summary>
        private int? _receiptResposeCode = null;

        public void Verify(Action<ECode> resultCallback, string bundleId, string productId, string transactionId, string payloadString, string receipt)
        {
            if (CheckWhiteList(bundleId) == true)
            {
                resultCallback?.Invoke(ECode.SUCCESS);
                return;
            }

            // Decoded text is a JSON wrapper with json and signature; the inner json is parsed
            // again to get orderId.
            string encoded_payload = ReceiptVerifier.Decode(payloadString);
            var payload = JsonUtility.FromJson<Payload>(encoded_payload);
            var data = JsonUtility.FromJson<PayloadJson>(payload.json);

            // "-1" is rejected just like a missing ID.
            if (string.IsNullOrEmpty(transactionId) == true || transactionId.Equals("-1") == true)
            {
                resultCallback?.Invoke(ECode.ERROR_TRANSACTION_ID);
                return;
            }

            var req = new ReceiptRequest()
            {
                bundle_id = bundleId,
                product_id = productId,
                order_id = data.orderId,
                t_id = transactionId,
                json = payload.json,
                signature = payload.signature,
                receipt = receipt
            };

            string reqJson = JsonUtility.ToJson(req);

            string encoded_request = Encode(reqJson);

            // Reset so the coroutine waits for this request's result rather than a previous one.
            _receiptResposeCode = null;
            _callbackVerifyReceipt = resultCallback;

            var webReq = UnityWebRequest.Put(Decode(Common.EndpointVerifier), encoded_request);
            webReq.SetRequestHeader("X-ST-APPKEY", Decode(Common.XSTAPPKEY));
            webReq.SendWebRequest().completed += _ =>
            {
                // The body is parsed only when error is empty; any transport or HTTP error becomes
                // ERROR_SERVER_INTERNAL.
                var res = string.IsNullOrEmpty(webReq.error) ? JsonUtility.FromJson<ReceiptRespose>(webReq.downloadHandler.text) : null;
                _receiptResposeCode = res != null ? res.code : (int)ECode.ERROR_SERVER_INTERNAL;
                OnEndVerification((ECode)_receiptResposeCode.Value);
                webReq.Dispose();
            };

            // If the timeout fires first, the callback is cleared, so a late response invokes
            // nothing.
            App.Coroutine(Co_WaitForResponse());
        }

        private static string Decode(string v)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(v));
        }

        private static string Encode(string v)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(v));
        }

        private IEnumerator Co_WaitForResponse()
        {
            var time = Time.unscaledTime + 10f;

            while (_receiptResposeCode.HasValue == false)
            {
                if (Time.unscaledTime > time)
                {
                    OnEndVerification(ECode.ERROR_SERVER_INTERNAL);
                    yield break;
                }

                yield return null;
            }
        }

        private void OnEndVerification(ECode reason)
        {
            _callbackVerifyReceipt?.Invoke(reason);
            // Cleared after one call, so a response and a timeout cannot both report.
            _callbackVerifyReceipt = null;
        }

        private bool CheckWhiteList(string bundleId)
        {
            if (null == _whilet_list)
            {
                // The remote config value is used first; the Base64 default applies when that
                // value is null or blank. Only the whole string is trimmed, so "a; b" yields "a"
                // and " b", and entries must match bundleId exactly.
                var list = (Common.WhiteListForValidation.RemoteConfigToString() ?? string.Empty).Trim();
                if (string.IsNullOrEmpty(list))
                {
                    list = Decode(Common.WhiteListForValidation_Default).Trim();
                }

                _whilet_list = list.Split(';');
            }

            return Array.Exists(_whilet_list, id => id.Equals(bundleId));
        }
    }
}
