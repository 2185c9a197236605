/*
 * Builds one card per reward inside a mystery-box unlocker and lets the player flip the cards one
 * at a time or all at once. SetPanel rebuilds the card list and shows the open-cards buttons. Each
 * flip goes through RevealCard, which counts successful flips and swaps in the continue buttons
 * once that count reaches the number of cards. RevealAllCards starts two coroutines on the GameApp
 * singleton that share m_scrollTarget: Revealing flips the cards in order and moves the target,
 * and RevealingProgress eases the scrollbar toward it. OnClaimCompletedButton hands the unlocker
 * to the current user's reward addon data.
 */
using GameLibrary.Core.App;
using GameLibrary.Core.Utils;
using GameLibrary.Core.Utils.CustomYields;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using System.Collections;
using System.Collections.Generic;
using DRATAVIO.VALVAREX.Analytics.Data;
using DRATAVIO.VALVAREX.UI.Windows;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	public class P301_OpenCardsController : P301_PanelController
	{
		public GameObject CardItemPrefab;
		public Transform CardsItemParent;
		public GameObject OpenCardsContainerGO;
		public GameObject ContinueCardsContainerGO;
		public GameObject StartOfScrollGO;
		public GameObject EndOfScrollGO;
		public ScrollRect ScrollRect;
		public Scrollbar Scrollbar;
		
		[Header( "Localization" )]
		public TMP_Text Tap2CollectLabel;
		public TMP_Text OpenAllLabel;
		public TMP_Text ContinueLabel;
		public TMP_Text InfoLabel;
		
		#region private
		
		/// <summary>
		/// Cards in creation order; a card's index is both its place in the reveal-all sequence and
		/// the step GetScrollPosition uses for it.
		/// </summary>
		private readonly List<Components.RewardCardItem> m_cards = new List<Components.RewardCardItem>();
		
		private RewardUnlocker m_rewardUnlocker;
		
		/// <summary>
		/// Velocity carried between Mathf.SmoothDamp calls; it is reset to zero before each
		/// reveal-all run so the scroll starts from rest.
		/// </summary>
		private float m_scrollDampVelocity;
		private float m_showAllButtonPressedTime;
		
		private int m_revealedCards;
		private bool m_revealingAllCards;
		
		private float m_scrollStep;
		private float m_scrollMax;
		/// <summary>
		/// Scrollbar value between 0 and 1 that RevealingProgress eases toward; only Revealing
		/// writes it.
		/// </summary>
		private float m_scrollTarget;
		
		private const float m_scrollSpeed = 0.5f;
		private const float m_scrollFreq = 0.02f;
		private const float m_cardRevealingSpeed = 0.5f;
		private const float m_buttonDelay = 0.5f;
		#endregion
		
		#region Translate
		protected override void DoTranslateImpl()
		{
			Tap2CollectLabel.text = TranslationMgr.GetString( "STR_TAP_TO_COLLECT" );
			OpenAllLabel.text = TranslationMgr.GetString( "STR_CARDS_OPEN_ALL_BUTTON" );
			ContinueLabel.text = TranslationMgr.GetString( "STR_OPEN_BOX_CONTINUE_BUTTON" );
			InfoLabel.text = TranslationMgr.GetString( "STR_CARDS_INFO_TITLE" );
			
		}
		#endregion
		
		protected internal override void HidePanelImpl()
		{
			
		}
		
		protected internal override void ShowPanelImpl()
		{
			
		}
		
		public override void SetPanel(RewardUnlocker _rewardUnlocker)
		{
			m_rewardUnlocker = _rewardUnlocker;
			
			// Direct cast: the unlocker's Reward must be a RewardItemMisteryBox, otherwise this
			// throws InvalidCastException.
			var misteryBox = (RewardItemMisteryBox)m_rewardUnlocker.Reward;
			
			ClearCards();
			
			m_revealedCards = 0;
			
			foreach ( var reward in misteryBox.Rewards )
			{
				m_cards.Add( LoadItemProxy( CardItemPrefab, CardsItemParent, reward ) );
			}
			
			// Puts the start and end markers at the two ends of the parent, so the newly added
			// cards sit between them.
			StartOfScrollGO.transform.SetAsFirstSibling();
			EndOfScrollGO.transform.SetAsLastSibling();
			
			SetContinueButton( false );
		}
		
		#region Anims
		public void RevealCard( Components.RewardCardItem _cardItem )
		{
			// Only a Flip that returns true is counted, so the counter rises only for successful
			// flips.
			if ( _cardItem.Flip() )
			{
				m_revealedCards++;
			}
			
			// Because the test is >= rather than ==, any call made after the count is reached
			// shows the continue buttons again.
			if ( m_revealedCards >= m_cards.Count )
			{
				OnAllCardsRevealed();
			}
		}
		
		public void RevealAllCards()
		{
			// Ignores presses until half a second plus half a second per card has passed since the
			// last accepted press; with 4 cards that is 0.5 + 4 * 0.5 = 2.5 seconds.
			if ( Time.time < m_showAllButtonPressedTime + m_buttonDelay + ( m_cards.Count * m_buttonDelay ) )
			{
				return;
			}
			
			m_showAllButtonPressedTime = Time.time;
			
			if ( !m_revealingAllCards && Singleton<GameApp>.IsInstanceValid )
			{
				Scrollbar.value = 0;
				Scrollbar.interactable = false;
				
				// Each step is one card's share of the content width; for example, a width of 800
				// with 4 cards gives a step of 200.
				m_scrollMax = ScrollRect.content.rect.width;
				m_scrollStep = m_scrollMax / m_cards.Count;
				
				m_scrollDampVelocity = 0;
				
				// Both coroutines are started on the GameApp singleton rather than on this
				// component, so their lifetime follows GameApp and not this panel.
				Singleton<GameApp>.Instance.StartCoroutine( Revealing() );
				Singleton<GameApp>.Instance.StartCoroutine( RevealingProgress() );
			}
		}
		
		public IEnumerator Revealing()
		{
			for ( int i = 0; i < m_cards.Count; i++ )
			{
				RevealCard( m_cards[i] );
				
				m_scrollTarget = GetScrollPosition( i );
				
				yield return new Wait4SecondsRealtime( m_cardRevealingSpeed );
			}
			
			// After the last card, target the far end so that RevealingProgress can reach its 0.99
			// exit condition.
			m_scrollTarget = 1f;
			
			if ( Scrollbar != null )
			{
				Scrollbar.interactable = true;
			}
		}
		
		public IEnumerator RevealingProgress()
		{
			// Loops until the value passes 0.99 or the Scrollbar is destroyed; Unity's == null is
			// true for a destroyed object, which matters because the coroutine runs on GameApp.
			while ( Scrollbar != null && Scrollbar.value < 0.99f )
			{
				if ( Scrollbar == null )
				{
					break;
				}
				
				// SmoothDamp uses m_scrollSpeed as smoothTime and has no speed cap; deltaTime is
				// fixed to m_scrollFreq to match the wait below, so the easing does not depend on
				// frame time.
				Scrollbar.value = Mathf.SmoothDamp( Scrollbar.value,
				                                    m_scrollTarget,
				                                    ref m_scrollDampVelocity,
				                                    m_scrollSpeed,
				                                    float.PositiveInfinity,
				                                    m_scrollFreq );
				
				yield return new Wait4SecondsRealtime( m_scrollFreq );
			}
		}
		
		private void OnAllCardsRevealed()
		{
			SetContinueButton( true );
		}
		#endregion
		
		#region Cards
		private void ClearCards()
		{
			for ( int i = 0; i < m_cards.Count; i++ )
			{
				// The GameObjects are destroyed before the list is cleared, so each SetPanel
				// starts with no old cards left under the parent.
				Destroy( m_cards[i].gameObject );
			}
			
			m_cards.Clear();
		}
		#endregion
		
		#region Continue
		private void SetContinueButton( bool _showContinueButton )
		{
			ContinueCardsContainerGO.SetActive( _showContinueButton );
			OpenCardsContainerGO.SetActive( !_showContinueButton );
		}
		#endregion
		
		private Components.RewardCardItem LoadItemProxy( GameObject _prefab, Transform _parent, RewardItem _reward )
		{
			var itemGO = Instantiate( _prefab );
			// worldPositionStays is false, so the card keeps the prefab's local layout under the
			// new parent.
			itemGO.transform.SetParent( _parent, false );
			
			var item = itemGO.GetComponent<Components.RewardCardItem>();
			// Passes this controller to the card, and takes the double-quantity flag from the
			// stored unlocker, so SetPanel must have stored it first.
			item.SetRewardCard( _reward, m_rewardUnlocker.ShouldGiveDoubleQuantity, this );
			
			return item;
		}
		
		private float GetScrollPosition( int _cardIdx )
		{
			// With m_scrollStep = m_scrollMax / count, this reduces to (index + 1) / count; for
			// example, index 1 of 4 gives 2 * 200 / 800 = 0.5.
			return ( ( _cardIdx + 1 ) * m_scrollStep ) / m_scrollMax;
		}
		
		public void OnClaimCompletedButton()
		{
			if ( m_rewardUnlocker.CanBeClaim )
			{
				// The as-cast means analytics is sent only for mystery boxes, and it is sent
				// before the claim, so it goes out even when claiming fails.
				var misteryBox = m_rewardUnlocker.Reward as RewardItemMisteryBox;
				
				if ( misteryBox != null )
				{
					new ItemClaimedAnalyticsAction( misteryBox, m_rewardUnlocker.ShouldGiveDoubleQuantity ).Send();
				}
				
				var aData = (RewardAddonUserData)Singleton<GameApp>.Instance.UserMgr.GetCurrentUser.GetAddonData( GameLibrary.Gameplay.Rewards.Addons.RewardBackendAddon.ADDON_TOKEN );
				
				var unlockerGacha = m_rewardUnlocker as GachaUnlocker;
				
				// Gacha unlockers use their own claim call; if either claim returns false, the
				// method returns early and RemovePending2ClaimReward is not reached.
				if ( unlockerGacha != null )
				{
					if ( !aData.ClaimGachaFromUnlocker( unlockerGacha ) )
					{
						return;
					}
				}
				else if ( !aData.ClaimRewardFromUnlocker( m_rewardUnlocker ) )
				{
					return;
				}
				
				aData.RemovePending2ClaimReward( m_rewardUnlocker.Reward );
			}
		}
	}
}
