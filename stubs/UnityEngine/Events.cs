// Stand-in for Unity's UnityEngine.Events (the engine is not rebuilt): UnityEvent with runtime listeners (Button.onClick is one).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        // 运行时加的监听不随 Instantiate 复制（同 Unity）
        [NonSerialized]
        private List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            Calls().Add(call);
        }

        /// <summary>
        /// Unlike Unity, no persistent (serialized) listeners are called here.
        /// </summary>
        public void Invoke()
        {
            // 复制一份：监听里增删不影响本次调用
            UnityAction[] calls = Calls().ToArray();
            for (int i = 0; i < calls.Length; i++)
            {
                calls[i]();
            }
        }

        private List<UnityAction> Calls()
        {
            if (m_Calls == null)
            {
                m_Calls = new List<UnityAction>();
            }
            return m_Calls;
        }
    }
}
