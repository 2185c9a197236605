/*
 * Sets up a shared top bar and left navigation bar for whichever window hosts it. Initialize
 * stores the window id and sets which top-bar elements show and which left-bar buttons are visible
 * or interactable. The rule is that the button for the section already open is disabled.
 * DoTranslateImpl sets the localized title for that window id and does nothing before Initialize.
 * InputBack hands out the back button's GUIInputBack only for the windows whose top bar shows a
 * back button.
 */
namespace DRATAVIO.VALVAREX.UI.Windows.Components
{
	using GameLibrary.Core.App;
	using GameLibrary.Core.UI.Interfaces.Input;
	using GameLibrary.Core.UI.Input.Model;
	using GameLibrary.Core.UI.Input.Model.Navigation;
	using GameLibrary.Core.UI.Localization;
	using GameLibrary.Core.UI.Windows.Addons.Utils;
	using GameLibrary.Core.UI.Windows.Database;
	using GameLibrary.Core.UI.Windows.Interface;
	using GameLibrary.Core.Utils;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;
	
	public class NavigationBar : LocalizableMonoBehaviour
	{
		[Header("Top Bar")]
		public TMP_Text TitleLabel;
		public Image TopBackground;
		public GameObject SettingButton;
		public GameObject BackButton;
		public GameObject GarageTopButton;
		public GameObject InventoryButton;
		[Header("Left Bar")]
		public GameObject LeftBarParent;
		public GameObject LeftBarButtonsParent;
		public Button HomeButton;
		public Button GarageButton;
		public Button RewardButton;
		public Button GamePlayButton;

		public GUIInputBack InputBack
		{
			get
			{
				// These three ids are exactly the windows for which Initialize shows BackButton.
				if(m_windowId == WindowId.M201_Garage ||
				   m_windowId == WindowId.M202_Garage ||
				   m_windowId == WindowId.P900_Store)
					return BackButton.GetComponent<GUIInputBack>();
				
				// These windows show no back button, so they give null, and so does any unlisted
				// id.
				if(m_windowId == WindowId.M200_Garage ||
				   m_windowId == WindowId.M400_GamePlay ||
				   m_windowId == WindowId.M401_GamePlay ||
				   m_windowId == WindowId.G001_Pause    ||
				   m_windowId == WindowId.G101_Pause    ||
				   m_windowId == WindowId.M100_Home     ||
				   m_windowId == WindowId.M300_Rewards)
					return null;
					
				return null;
			}
		}

		/// <summary>
		/// Holds the enum's default until Initialize runs. m_isInitialized tells the translation
		/// step whether this value is meaningful.
		/// </summary>
		private WindowId m_windowId;
		private bool     m_isInitialized;

		protected override bool AutoTranslateOnEnable { get { return true; } }

		public void Initialize(WindowId _windowId)
		{
			m_windowId = _windowId;
			m_isInitialized = true;
			
			// A window id not listed below leaves both bars as they were last configured.
			switch(m_windowId)
			{
				case WindowId.G001_Pause:
				case WindowId.G101_Pause:
					// Pause screens show only the settings button, with no background and no left
					// bar.
					ConfigureTopBar(false, true, false, false, false);
					ConfigureLeftBar(false, false, false, false, false, false);
					break;

				case WindowId.M100_Home:
					ConfigureTopBar(true, true, false, true, true);
					// Home keeps the left bar and all buttons visible but disables HomeButton,
					// because that is the current section. Garage, Rewards and the gameplay
					// windows below follow the same rule for their own button.
					ConfigureLeftBar(true, true, false, true, true, true);
					break;

				case WindowId.M200_Garage:
					ConfigureTopBar(true, false, false, true, true);
					ConfigureLeftBar(true, true, true, false, true, true);
					break;

				case WindowId.M201_Garage:
					// The detail garage windows keep the left bar but hide its button group, and
					// they show Back instead of Garage and Inventory.
					ConfigureTopBar(true, false, true, false, false);
					ConfigureLeftBar(true, false, false, false, false, false);
					break;

				case WindowId.M202_Garage:
					ConfigureTopBar(true, false, true, false, false);
					ConfigureLeftBar(true, false, false, false, false, false);
					break;

				case WindowId.M300_Rewards:
					ConfigureTopBar(true, false, false, true, true);
					ConfigureLeftBar(true, true, true, true, false, true);
					break;

				case WindowId.M400_GamePlay:
				case WindowId.M401_GamePlay:
					ConfigureTopBar(true, false, false, true, true);
					ConfigureLeftBar(true, true, true, true, true, false);
					break;
					
				case WindowId.P900_Store:
					// The store hides the left bar entirely and relies on the back button.
					ConfigureTopBar(true, false, true, false, false);
					ConfigureLeftBar(false, false, false, false, false, false);
					break;
			}
		}

		protected override void DoTranslateImpl()
		{
			// Before Initialize there is no real window id, so no title is chosen.
			if(!m_isInitialized)
				return;

			switch(m_windowId)
			{
				case WindowId.G001_Pause:	
				case WindowId.G101_Pause:		TitleLabel.text = string.Empty; break;
				case WindowId.M100_Home:		TitleLabel.text = TranslationMgr.GetString("STR_HOME_TITLE"); break;
				case WindowId.M200_Garage:		TitleLabel.text = TranslationMgr.GetString("STR_GARAGE_TITLE"); break;
				case WindowId.M201_Garage:		TitleLabel.text = TranslationMgr.GetString("STR_UPGRADE_TITLE"); break;
				case WindowId.M202_Garage:		TitleLabel.text = TranslationMgr.GetString("STR_CUSTOMIZE_TITLE"); break;
				case WindowId.M300_Rewards:		TitleLabel.text = TranslationMgr.GetString("STR_REWARDS_TITLE"); break;
				case WindowId.M400_GamePlay:	TitleLabel.text = TranslationMgr.GetString("STR_GAME_SELECT_TITLE"); break;
				case WindowId.M401_GamePlay:	TitleLabel.text = TranslationMgr.GetString("STR_ZONE_SELECT_TITLE"); break;
				case WindowId.P900_Store:		TitleLabel.text = TranslationMgr.GetString("STR_STORE"); break;
				default:						TitleLabel.text = string.Empty; break;
			}
		}

		/// <summary>
		/// Arguments follow the on-screen order: background, settings, back, garage shortcut,
		/// inventory. The background is an Image enable, while the others toggle whole GameObjects.
		/// </summary>
		private void ConfigureTopBar(bool _showBackground, bool _showSettings, bool _showBack, bool _showGarage, bool _showInventory)
		{
			TopBackground.enabled	= _showBackground;
			SettingButton.SetActive(_showSettings);
			BackButton.SetActive(_showBack);
			GarageTopButton.SetActive(_showGarage);
			InventoryButton.SetActive(_showInventory);
		}

		/// <summary>
		/// The first two flags hide the whole bar or only its button group. The rest only set
		/// interactable, so a disabled button stays visible but cannot be pressed.
		/// </summary>
		private void ConfigureLeftBar(bool _showLeftBar, bool _showButtons, bool _canGoHome, bool _canGoGarage, bool _canGoReward, bool _canGoPlay)
		{
			LeftBarParent.SetActive(_showLeftBar);
			LeftBarButtonsParent.SetActive(_showButtons);			
			HomeButton.interactable		= _canGoHome;
			GarageButton.interactable	= _canGoGarage;
			RewardButton.interactable	= _canGoReward;
			GamePlayButton.interactable	= _canGoPlay;
		}
	}
}
