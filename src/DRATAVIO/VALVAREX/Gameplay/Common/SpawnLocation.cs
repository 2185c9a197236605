using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Common
{
    /// <summary>
    /// A place of the action level where the car starts: its zone, the zone's pictures and logo
    /// colour, and the translation keys of its name and description.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Gameplay/Spawn Location")]
    public class SpawnLocation : ScriptableObject
    {
        public ZoneId ZoneId;
        public Sprite IconSprite;
        public Sprite MapSprite;
        public Sprite LocationSprite;
        public Sprite LogoSprite;
        public Color LogoBackgroundColor;
        public string LocationTranslationID;
        public string LocationDescriptionTranslationID;
    }
}
