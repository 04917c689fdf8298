// Stand-in for Unity's UnityEngine.ParticleSystem (the engine is not rebuilt): no particles; it plays from its creation (playOnAwake) and is alive for 1 s of game time, so effects that wait on IsAlive end.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // 空白特效的持续时间（秒）
        private const float Lifetime = 1f;

        // 不复制：Instantiate 出的副本从创建时重新开始
        [System.NonSerialized]
        private bool m_Playing = true;
        [System.NonSerialized]
        private float m_StartTime = Time.time;
        [System.NonSerialized]
        private float m_Simulated;

        public bool isPlaying
        {
            get { return IsAlive(true); }
        }

        public bool IsAlive(bool withChildren)
        {
            return m_Playing && Time.time - m_StartTime + m_Simulated < Lifetime;
        }

        public bool IsAlive()
        {
            return IsAlive(true);
        }

        public void Play()
        {
            if (!IsAlive(true))
            {
                m_StartTime = Time.time;
                m_Simulated = 0f;
            }
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void Clear()
        {
        }

        // 暂停时手动推进（DoParticle 用）
        public void Simulate(float t, bool withChildren, bool restart)
        {
            if (restart)
            {
                m_StartTime = Time.time;
                m_Simulated = 0f;
                m_Playing = true;
            }
            m_Simulated += t;
        }
    }
}
