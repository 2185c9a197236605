using DRATAVIO.VALVAREX.Config;
using GameLibrary.Core.App;
using GameLibrary.Core.Utils;

namespace DRATAVIO.VALVAREX.Audio.ManagerAudio
{
    /// <summary>
    /// The game's sound: the volume of each channel and whether car or gameplay effects are muted.
    /// It starts with the volumes of the saved settings and lives across levels, the first one
    /// made only.
    /// </summary>
    public class ManagerAudio : Singleton<ManagerAudio>
    {
        public float FxVolume { get; private set; }
        public float MusicVolume { get; private set; }
        public float CarFxVolume { get; private set; }
        public bool IsCarFxMuted { get; private set; }
        public bool IsGameplayFxMuted { get; private set; }

        //-----------------------------------------------------------------------------

        protected override void Awake()
        {
            // The garage level makes one again each time it loads: the one kept stays.
            if (Instance != null)
            {
                Destroy(gameObject);
                return;
            }
            base.Awake();
            DontDestroyOnLoad(gameObject);
        }

        private void Start()
        {
            VALVAREXAppConfig config = (VALVAREXAppConfig)GameApp.Instance.AppData;
            SetFxVolume(config.FxVolume);
            SetMusicVolume(config.MusicVolume);
            SetCarFxVolume(config.CarFxVolume);
        }

        //-----------------------------------------------------------------------------

        public void MuteCarFx()
        {
            IsCarFxMuted = true;
        }

        public void UnMuteCarFx()
        {
            IsCarFxMuted = false;
        }

        public void MuteGameplayFx()
        {
            IsGameplayFxMuted = true;
        }

        public void UnMuteFx()
        {
            IsGameplayFxMuted = false;
        }

        public void SetFxVolume( float _volume )
        {
            FxVolume = _volume;
        }

        public void SetMusicVolume( float _volume )
        {
            MusicVolume = _volume;
        }

        public void SetCarFxVolume( float _volume )
        {
            CarFxVolume = _volume;
        }
    }
}
