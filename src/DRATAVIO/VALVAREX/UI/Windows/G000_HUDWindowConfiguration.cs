/*
 * Settings passed to the HUD window: which challenge to load, and whether to show the car class
 * warning toast and the go-to-garage toast.
 */
using UnityEngine;

using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Gameplay.Challenges;

using DRATAVIO.VALVAREX.Gameplay.Common;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	[CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/G000_HUDWindowConfiguration")]
	public class G000_HUDWindowConfiguration : WindowConfiguration
	{
		[HideInInspector]
		public Challenge Challenge2Load;
		[HideInInspector]
		public bool ShowCarClassWarningToast;
		[HideInInspector]
		public bool ShowGo2GarageToast;
	}
}
