using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using TMPro;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows.Components
{
    /// <summary>
    /// A card showing on its front face an item and its quantity, marked when doubled; it may start
    /// face down, its back face shown in place of the front, and is turned face up with Flip.
    /// </summary>
    public class CardItem : MonoBehaviour
    {
        public TMP_Text ItemLabel;
        public TMP_Text QuantityLabel;
        public GameObject DoubleGizmo;
        public GameObject BackFace;
        public GameObject FrontFace;

        public bool IsHidden { get { return BackFace.activeSelf; } }

        public void ConfigureCard( ItemType _item, uint _quantity, bool _isDouble, bool _startHidden )
        {
            ItemLabel.text = _item.ToString();
            QuantityLabel.text = _quantity.ToString("N0");
            DoubleGizmo.SetActive(_isDouble);
            BackFace.SetActive(_startHidden);
            FrontFace.SetActive(!_startHidden);
        }

        public void Flip()
        {
            BackFace.SetActive(false);
            FrontFace.SetActive(true);
        }
    }
}
