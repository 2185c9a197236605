/*
 * Configuration asset for the not-enough-currency window: it holds which currency is short and how
 * much is required, and P302_PurchaseWindowViewController uses these to pick recommended packs.
 */
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Core.UI.Windows.ViewController;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{

	[CreateAssetMenu( menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/P302_Purchase Not Enough Currency" )]
	public class P302_PurchaseWindowConfiguration : WindowConfiguration
	{
		public PriceType CurrencyType;
		public uint RequiredAmount;
	}
}
