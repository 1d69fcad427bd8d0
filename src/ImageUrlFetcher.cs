/*
 * Resolves a numeric key to an image URL by sending GET apiUrl/key, then caches the answer in urls
 * and passes it to every handler waiting on that key. fetchHandlers gathers callbacks per key, so
 * only the first handler for a key starts a request and later ones wait for it. Requests in flight
 * are capped by maxFetchLimit; a fetch over the cap goes to pendingFetchs. Each completed request
 * or cache hit replays one pending entry through Fetch. Failures are cached as an empty string, so
 * a later Fetch for that key reports true with an empty URL and never touches the network.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine.Networking;

public class ImageUrlFetcher : MonoBehaviour {
        public string apiUrl = "http://images.example/Image01/api/ProfileImage";
        public int maxFetchLimit = 1;
        public bool debugWWWHeader = false;
        public bool debugLog = false;

        /// <summary>
        /// Counts requests that were sent and have not yet completed; FetchUrl decrements it as
        /// soon as the send finishes.
        /// </summary>
        private int networkFetchCount = 0;
        private List<KeyValuePair<long, FetchHandler>> pendingFetchs = new List<KeyValuePair<long, FetchHandler>>();
        private Dictionary<long, List<FetchHandler>> fetchHandlers = new Dictionary<long, List<FetchHandler>>();
        private Dictionary<long, string> urls = new Dictionary<long, string>();

        struct FetchHandler
        {
                public GOAction<bool, string> action;
        }

        /// <summary>
        /// Returns true only when this handler is the first one in the key's list, which tells
        /// Fetch to start a request. For example, with targets A then B on key 5: A returns true, B
        /// returns false, and A again replaces its own entry and returns false.
        /// </summary>
        bool AddFetchHandler(long key, GOAction<bool, string> action)
        {
                List<FetchHandler> handlers;
                if ( fetchHandlers.TryGetValue(key, out handlers) == false )
                {
                        handlers = new List<FetchHandler>();
                        fetchHandlers.Add(key, handlers);
                }

                var handler = new FetchHandler() { action = action };
                for (int i = 0, items = handlers.Count; i < items; ++i )
                {
                        if (handlers[i].action.target == action.target )
                        {
                                // Replace with the most recent handler of the same target
                                handlers[i] = handler;
                                return false;
                        }
                }

                handlers.Add(handler);
                return handlers.Count == 1 ? true : false;
        }

        /// <summary>
        /// The indexer throws if the key has no list; Fetch calls this only after AddFetchHandler
        /// has created one.
        /// </summary>
        void RemoveFetchHandler( long key, GameObject target )
        {
                List<FetchHandler> handlers = fetchHandlers[key];
                handlers.RemoveAll(delegate(FetchHandler a) { return a.action.target == target; });
        }

        /// <summary>
        /// Handlers run in registration order, each receiving the same success flag and URL.
        /// </summary>
        void CallFetchHandler(long key, bool succeed, string url)
        {
                List<FetchHandler> handlers = fetchHandlers[key];
                for (int i = 0, items = handlers.Count; i < items; ++i) {
                        handlers[i].action.Do(succeed, url);
                }
        }

        void ClearFetchHandler( long key )
        {
                fetchHandlers.Remove(key);
        }

        bool TryGetUrl( long key, out string url )
        {
                return urls.TryGetValue( key, out url );
        }

        public void AddUrl( long key, string url )
        {
                urls[ key ] = url;
        }

        public void RemoveUrl( long key )
        {
                urls.Remove( key );
        }

        /// <summary>
        /// A cache hit answers at once and then uses the free moment to start one queued fetch.
        /// </summary>
        public void Fetch( long key, GOAction<bool, string> action )
        {
                string url;
                if ( TryGetUrl( key, out url ) )
                {
                        action.Do( true, url );
                        ProcessPendingFetches();
                        return;
                }

                // False means a request for this key is already being waited on, so this handler
                // just joins it.
                if (AddFetchHandler(key, action) == false) return;

                // Example: with maxFetchLimit 1 and one request in flight, 1 + 1 > 1, so the fetch
                // is queued. The handler is taken back out first, which lets AddFetchHandler
                // return true again when the queued entry is replayed.
                if ( networkFetchCount + 1 > maxFetchLimit )
                {
                        RemoveFetchHandler(key, action.target);
                        AddToPendingFetch(key, action);
                        return;
                }

                var www = UnityWebRequest.Get(apiUrl + "/" + key.ToString());
                networkFetchCount++;

                StartCoroutine(FetchUrl( key, www ) );
        }

        IEnumerator FetchUrl( long key, UnityWebRequest www)
        {
                yield return www.Send();
                // The slot is freed before the handlers and the pending queue run, so the replayed
                // fetch below can start a new request.
                networkFetchCount--;

                if (debugWWWHeader)
                        PrintResponseHeader(www.GetResponseHeaders());

                if (!www.isError && www.responseCode == 200)
                {
                        UnityEngine.Networking.DownloadHandler handler = www.downloadHandler;
                        if (!string.IsNullOrEmpty(handler.text))
                        {
                                // response is JSON holding the URL
                                var dict = MiniJSON.Json.Deserialize(handler.text) as Dictionary<string, object>;
                                // The body is parsed as a JSON object, and its "Url" field is
                                // cached and delivered.
                                string url = dict["Url"] as string;
                                AddUrl(key, url);
                                CallFetchHandler(key, true, url);
                        }
                        else
                        {
                                // empty path. url is nonexistent
                                AddUrl(key, string.Empty);
                                CallFetchHandler(key, true, string.Empty);
                        }

                        // Handlers are dropped once notified; later fetches for this key are
                        // answered from the urls cache.
                        ClearFetchHandler(key);
                        ProcessPendingFetches();

                        yield break;
                }
                else
                {
                        // A failure still caches an empty URL, so the key is not requested again.
                        AddUrl(key, string.Empty);
                        CallFetchHandler(key, false, string.Empty);
                        ClearFetchHandler(key);
                        ProcessPendingFetches();
                }
        }

        void AddToPendingFetch(long key, GOAction<bool, string> action)
        {
                pendingFetchs.Add(new KeyValuePair<long, FetchHandler>(key, new FetchHandler() { action = action }));
        }

        /// <summary>
        /// The break limits each call to one queued entry, taken first in, first out; a replayed
        /// Fetch that hits the cache pumps the next one in turn.
        /// </summary>
        void ProcessPendingFetches()
        {
                while (pendingFetchs.Count > 0)
                {
                        KeyValuePair<long, FetchHandler> kvpair = pendingFetchs[0];
                        pendingFetchs.RemoveAt(0);
            
                        Fetch(kvpair.Key, kvpair.Value.action);
                        break;
                }
        }

        void PrintRequestHeader(UnityWebRequest www, string key)
        {
                string value = www.GetRequestHeader(key);
                if (!string.IsNullOrEmpty(value))
                        Debug.LogFormat("{0}: {1}", key, value);
        }

        void PrintResponseHeader(System.Collections.Generic.Dictionary<string, string> headers)
        {
                if (headers != null)
                {
                        foreach (var kv in headers)
                                Debug.LogFormat("{0}: {1}", kv.Key, kv.Value);
                }
        }
}
