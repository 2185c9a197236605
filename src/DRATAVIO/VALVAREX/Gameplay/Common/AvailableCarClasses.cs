/*
 * Asset that pairs each car class with its icon; the lookup takes the first entry for the class.
 */
using System;
using System.Collections.Generic;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Common
{
    /// <summary>
    /// The icon of each car class.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Gameplay/Available Car Classes")]
    public class AvailableCarClasses : ScriptableObject
    {
        [Serializable]
        public class ClassIcon
        {
            public CarClassType Class;
            public Sprite Icon;
        }

        public List<ClassIcon> Classes;

        public Sprite GetSprite4CarClassType( CarClassType _class )
        {
            // With no entry for the class, Find returns null and reading Icon throws a
            // NullReferenceException.
            return Classes.Find(c => c.Class == _class).Icon;
        }
    }
}
