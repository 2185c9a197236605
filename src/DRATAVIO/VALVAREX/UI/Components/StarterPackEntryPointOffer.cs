/*
 * Shows a starter-pack entry point whose claimable state and timer come from a limited-time offer
 * deadline in the current user's in-app add-on data. OnEnable looks that data up before
 * base.OnEnable runs. ComputePendingTime measures from now to the product's deadline. When the
 * data allows a last chance, LastChance marks the bundle window configuration as a last chance and
 * opens it.
 */
namespace DRATAVIO.VALVAREX.UI.Components
{
	using System;
	using UnityEngine;
	using TMPro;
	using GameLibrary.Core.App;
	using GameLibrary.Core.SaveGame.Data;
	using GameLibrary.Core.Sound;
	using GameLibrary.Core.UI.Input.Model.Navigation;
	using GameLibrary.Core.UI.Windows.Database;
	using GameLibrary.Core.UI.Windows.Interface;
	using GameLibrary.Core.UI.Windows.Manager;
	using GameLibrary.Core.Utils;
	using GameLibrary.Revenue.IAP.Addons;
	using GameLibrary.Revenue.IAP.SaveGame.Data;
	using DRATAVIO.VALVAREX.UI.Windows;

	[RequireComponent(typeof(InputWindowNavigation))]
	public class StarterPackEntryPointOffer : EntryPointOffer
	{
		/// <summary>
		/// Stays null when the app or current user is missing, or when the add-on data is not of
		/// this type.
		/// </summary>
		private RevenueInAppAddonUserData m_theData;

		protected override bool CanBeClaim
		{
			get
			{
				// Claimable only while the deadline is ahead. Without add-on data the pending time
				// is TimeSpan.MaxValue, so the offer remains claimable.
				return PendingTime.TotalSeconds > 0;
			}
		}

		protected override void OnEnable()
		{
			if(Singleton<GameApp>.IsInstanceValid)
			{
				UserData theUserData = Singleton<GameApp>.Instance.UserMgr.GetCurrentUser;
				if(theUserData != null)
				{
					m_theData = theUserData.GetAddonData(RevenueInAppBackendAddon.ADDON_TOKEN) as RevenueInAppAddonUserData;
				}
			}
			base.OnEnable();
		}

		protected override TimeSpan ComputePendingTime()
		{
			if(m_theData != null)
			{
				// Example: a deadline of 10:00 UTC checked at 09:30 UTC gives 30 minutes. Once the
				// deadline has passed, the result is negative.
				return m_theData.GetLimitedTimeOffer(Product)  - DateTime.UtcNow;
			}
			return TimeSpan.MaxValue;
		}

		protected override void LastChance()
		{
			if(m_theData.CanOfferLastChance(Product) )
			{
				InputWindowNavigation theInput = GetComponent<InputWindowNavigation>();
				if(theInput != null && theInput.WindowConfiguration != null)
				{
					(theInput.WindowConfiguration as B11_BundleWindowViewConfiguration).IsLastChance = true;
					// Opens the window only after IsLastChance is set, so the opened window sees
					// the flag.
					theInput.Action();
				}
			}
		}
	}
}
