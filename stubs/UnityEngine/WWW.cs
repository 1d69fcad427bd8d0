// Stand-in for the game engine's (UnityEngine) WWW, on top of the UnityWebRequest stand-in.
using System;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest m_Request;

        public WWW(string url)
        {
            m_Request = UnityWebRequest.Get(url);
            m_Request.SendWebRequest();
        }

        public override bool keepWaiting => !isDone;
        public bool isDone => m_Request.isDone;
        public string error => isDone ? m_Request.error : null;
        public string text => isDone && m_Request.downloadHandler.data != null ? m_Request.downloadHandler.text : "";
        public void Dispose() => m_Request.Dispose();
    }
}
