using UnityEngine;
using System.Collections.Generic;

//게임 사운드 매니져
namespace MBelvotecLibrary
{
    /// <summary>
    /// 사운드 매니져
    /// 
    /// - 인스팩터 뷰에 사운드 리스트를 등록하고, GameSoundList에서 가져와 사용.
    /// </summary>
    public abstract class MGameSoundMng<T> : HSingleton<T> where T : MonoBehaviour
	{

        //- Gór
        public List<AudioClip> GameSoundList = null;    //인스펙터 뷰에 등록한 리소스 불러오기
        private Dictionary<string, AudioClip> GameSoundObjectList = null;   //리소스 등록

        //- AudioManager
        public GameObject AudioManager = null;
        protected AudioSource Bgm_Audio = null;
        private List<AudioSource> EffectList = null;    //채널 기준 Mixer 장착
        public int nAudioChannels = 10;    //Audio Source 채널.

        protected MGameSoundMng()
		{
		}

		void Initialize()
        {
            if (null != GameSoundObjectList) return;

            GameSoundObjectList = new Dictionary<string, AudioClip>();
            EffectList = new List<AudioSource>();

            //초기화시 인스펙터 뷰에 등록된 소스를 GameSoundObjectList에 추가.
            for (int i = 0; i < GameSoundList.Count; i++)
                GameSoundObjectList.Add(GameSoundList[i].name, GameSoundList[i]);

            Registration();
        }

        /// <summary>
        /// Bgm_Also Use
        /// </summary>
        public void Play(string _sPlaySound, bool _bLoopChk = false, bool _bBGM = false)
        {
            if (null == GameSoundObjectList) Initialize();
            bool chk = WhatherChekcing(ref GameSoundObjectList, _sPlaySound);
            if (false == chk) return;

            if (false == _bBGM)
            {
                for(int i=0; i < nAudioChannels; ++i)
                {
                    if(false == EffectList[i].isPlaying)
                    {
                        EffectList[i].clip = GameSoundObjectList[_sPlaySound];
                        EffectList[i].loop = _bLoopChk;
                        EffectList[i].Play();
                        return;
                    }
                }

                return;
            }
            Bgm_Audio.clip = GameSoundObjectList[_sPlaySound];
            Bgm_Audio.loop = _bLoopChk;
            Bgm_Audio.Play();
        }

        /// <summary>
        /// 모든 사운드 멈춤.
        /// </summary>
        public void Stop(bool _bBGM = false)
        {
            if (null == GameSoundObjectList) Initialize();
            if (false == _bBGM)
            {
                for(int i= 0; i < nAudioChannels; i++)
                    EffectList[i].Stop();
                return;
            }
            Bgm_Audio.Stop();
        }

        public void SetVolume(float _fSound, bool _bBGM = false)
        {
            if (null == GameSoundObjectList) Initialize();
            if(false == _bBGM)
            {
                for (int i = 0; i < nAudioChannels; ++i)
                    EffectList[i].volume = _fSound;
                return;
            }
            Bgm_Audio.volume = _fSound;
        }


        void Registration()
        {
            Bgm_Audio = AudioManager.AddComponent<AudioSource>();
            for (int i = 0; i < nAudioChannels; ++i)
                EffectList.Add(AudioManager.AddComponent<AudioSource>());
        }

        bool WhatherChekcing(ref Dictionary<string, AudioClip> _soundList, string _sPlaySound)
        {
            bool bRet = (_soundList.ContainsKey(_sPlaySound));

#if UNITY_EDITOR
            if (bRet.Equals(false))
                Debug.LogError("This key value is not available. Please check your parameters.");
#endif
            return bRet;
        }

        void OnDestroy()
        {
            if(null != GameSoundList)
            {
                GameSoundList.Clear();
                GameSoundList = null;
            }
            if (null != GameSoundObjectList)
            {
                GameSoundObjectList.Clear();
                GameSoundObjectList = null;
            }
            if (null != EffectList)
            {
                EffectList.Clear();
                EffectList = null;
            }
        }
    }
}
