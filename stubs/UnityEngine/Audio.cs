// Stand-in for Unity's UnityEngine.AudioSource and AudioClip (the engine is not rebuilt): they hold what the code sets; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // 没有音频数据：空白片段按 1 秒算（避免长度为 0 时逐帧重播）
        private float m_Length = 1f;

        public AudioClip()
        {
        }

        public float length
        {
            get { return m_Length; }
        }
    }

    public class AudioSource : Behaviour
    {
        private AudioClip m_Clip;
        private float m_Volume = 1f;
        private bool m_Loop;
        private bool m_IsPlaying;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        // Play 之后为 true，直到 Stop（不计时）
        public bool isPlaying
        {
            get { return m_IsPlaying; }
        }

        public void Play()
        {
            m_IsPlaying = m_Clip != null;
        }

        /// <summary>
        /// This is empty, unlike Unity, which plays the clip once alongside the current one.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }

        public void Pause()
        {
            m_IsPlaying = false;
        }
    }
}
