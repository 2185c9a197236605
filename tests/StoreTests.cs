/*
 * Tests buying currency: the currency shop and the P900 store with their tabs, a soft pack bought
 * for hard currency, an unpaid real-money purchase, the not-enough-currency popup and the
 * time-limited starter pack. Each test starts a fresh game, whose user holds 20 Hard and 3000 Soft
 * by the amounts checked. The Click overload here calls a button's onClick listeners from a
 * component reference rather than by name.
 */
using System;
using System.IO;
using DRATAVIO.VALVAREX.Gameplay.Revenue;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Components;
using DRATAVIO.VALVAREX.UI.Windows;
using DRATAVIO.VALVAREX.UI.Windows.Components;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Revenue.IAP.Addons;
using GameLibrary.Revenue.IAP.SaveGame.Data;
using GameLibrary.Revenue.IAP.UI.Windows.Components;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class StoreTests : GameRun
    {
        public StoreTests()
        {
            Start();
        }


        private static B09_CurrencyShopWindowViewController OpenShop( bool _showHard )
        {
            // A new configuration is made on each call. ShowHard true is used to reach the gold
            // packs, false the soft ones.
            CurrencyPopupWindowConfiguration config = ScriptableObject.CreateInstance<CurrencyPopupWindowConfiguration>();
            config.ShowHard = _showHard;
            WindowMgr.NavigateTo(WindowId.B09_CurrencyShop, config);
            return Find<B09_CurrencyShopWindowViewController>();
        }

        private static void Click( Component _button )
        {
            _button.GetComponent<Button>().onClick.Invoke();
        }

        [Fact]
        public void ShopsOpenOnTheAskedTabSwitchShowEachItemAndGiveCurrencyForAVideo()
        {
            B09_CurrencyShopWindowViewController shop = OpenShop(false);
            Assert.True(shop.SoftParentGO.activeSelf);
            // On the soft tab, BuyButton 4 adds 500, taking Soft from 3000 to 3500. On the gold
            // tab the same name adds 2, taking Hard from 20 to 22.
            Click("BuyButton 4");
            Assert.Equal(3500u, Wallet.GetQuantityOfCurrency("Soft"));
            Click("InputBack");
            Click("GoldCurrencyButton");
            Assert.False(shop.SoftParentGO.activeSelf);
            PurchasePackItem pack = shop.GoldParentGO.GetComponentsInChildren<PurchasePackItem>()[0];
            Assert.Equal("20", pack.QuantityLabel.text);
            Assert.Equal("1.00", ((VALVAREXBuyProductButton)pack.BuyButton).AmountLabel.text);
            Assert.Equal("Watch", shop.GoldVideoButtonLabel.text);
            Click("BuyButton 4");
            Assert.Equal(22u, Wallet.GetQuantityOfCurrency("Hard"));
            WindowMgr.Back();

            WindowMgr.NavigateTo(WindowId.P900_Store, ScriptableObject.CreateInstance<P900_StoreWindowConfiguration>());
            P900_StoreWindowViewController store = Find<P900_StoreWindowViewController>();
            // The P900 store opens on the cash tab. The gold toggle hides that tab and turns
            // CashToggle off.
            Assert.Equal("2,000", store.CashStoreParent.GetComponentInChildren<PurchaseItemDetail>().AmountLabel.text);
            Click("GoldToggle");
            Assert.False(store.CashStoreParent.gameObject.activeSelf);
            Assert.False(store.CashToggle.isOn);
            PurchaseInAppWithButton[] items = store.GoldStoreParent.GetComponentsInChildren<PurchaseInAppWithButton>();
            PurchaseItemDetail detail = items[0].GetComponentInChildren<PurchaseItemDetail>();
            Assert.Equal("20", detail.AmountLabel.text);
            // The first gold item's icon must be the one from the HardPackSmall asset, and the
            // fourth item's icon button reads Watch video.
            Assert.Equal(Assets.Load<TweakableHardCurrencyInAppPurchaseItem>("HardPackSmall").Icon, detail.IconSprite.sprite);
            Assert.Equal("1.00", items[0].ButtonSingleLabel.text);
            Assert.Equal("Watch video", items[3].ButtonIconLabel.text);
            Click("CashToggle");
            Assert.True(store.CashStoreParent.gameObject.activeSelf);

            // Navigating to P900 again with ShowGoldOnOpen set switches the shown store to the
            // gold tab, so the cash parent of the same controller is hidden.
            P900_StoreWindowConfiguration gold = ScriptableObject.CreateInstance<P900_StoreWindowConfiguration>();
            gold.ShowGoldOnOpen = true;
            WindowMgr.NavigateTo(WindowId.P900_Store, gold);
            Assert.False(store.CashStoreParent.gameObject.activeSelf);
        }

        [Fact]
        public void ASoftPackTakesItsHardPriceLogsAndShowsTheSuccessOnlyWhenAffordable()
        {
            BuyProductButton buy = OpenShop(false).SoftParentGO.GetComponentInChildren<BuyProductButton>();
            // Console.Error is captured around the click so the conversion log line can be
            // checked, and it is restored in finally.
            StringWriter log = new StringWriter();
            TextWriter stderr = Console.Error;
            Console.SetError(log);
            try
            {
                Click(buy);
            }
            finally
            {
                Console.SetError(stderr);
            }
            // The first pack costs 10 Hard and adds 2000 Soft: 20 becomes 10 and 3000 becomes
            // 5000, and the success popup lists the 2,000 pack.
            Assert.Equal(10u, Wallet.GetQuantityOfCurrency("Hard"));
            Assert.Equal(5000u, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.Contains("convert_hard_to_soft pack=soft_pack_small hard_currency=10", log.ToString());
            Assert.Equal("2,000", Find<B16_PurchaseSuccessWindowViewController>().ParentGO.GetComponentInChildren<PurchasePackItem>().QuantityLabel.text);

            // The second purchase spends the last 10 Hard, bringing Soft to 7000. The third, with
            // 0 Hard, changes nothing and leaves the shop as the top popup.
            WindowMgr.Back();
            Click(buy);
            WindowMgr.Back();
            Click(buy);
            Assert.Equal(0u, Wallet.GetQuantityOfCurrency("Hard"));
            Assert.Equal(7000u, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.Equal(WindowId.B09_CurrencyShop, WindowMgr.CurrentPopup.WindowId);

            Start();
            Assert.Equal(7000u, Wallet.GetQuantityOfCurrency("Soft"));
        }

        [Fact]
        public void TheStoreAnswersARealMoneyPurchaseUnpaidWithTheFailPopup()
        {
            // Nothing is paid for this product beforehand. The fail popup carries PaymentDeclined,
            // and Hard stays at 20.
            Click(OpenShop(true).GoldParentGO.GetComponentInChildren<BuyProductButton>());

            B17_PurchaseFailWindowViewController fail = Find<B17_PurchaseFailWindowViewController>();
            Assert.Equal(WindowId.B17_PurchaseFail, WindowMgr.CurrentPopup.WindowId);
            Assert.Equal("Purchase failed", fail.TitleLabel.text);
            Assert.Equal(PurchaseFailureReason.PaymentDeclined, ((B17_PurchaseFailWindowConfiguration)fail.Configuration).Error);
            Assert.Equal(20u, Wallet.GetQuantityOfCurrency("Hard"));
        }

        [Fact]
        public void NotEnoughCurrencyRecommendsPacksAndGoesToTheMatchingStoreTab()
        {
            // After a settle, each failed check with the flag true leaves the not-enough popup up.
            // The second check, for 4500 Soft, shows the coins version with its 2,000 and 6,000
            // packs.
            Assert.False(Wallet.HasOfCurrencyAtLeast("Hard", 40, true));
            Player.Settle();
            Assert.False(Wallet.HasOfCurrencyAtLeast("Soft", 4500, true));
            Player.Settle();
            B14_NotEnoughCurrencyWindowViewController popup = Find<B14_NotEnoughCurrencyWindowViewController>();
            Assert.Equal("Not enough coins", popup.TitleLabel.text);
            PurchasePackItem[] packs = popup.ParentGO.GetComponentsInChildren<PurchasePackItem>();
            Assert.Equal(new[] { "2,000", "6,000" }, Array.ConvertAll(packs, p => p.QuantityLabel.text));
            Player.Execute("click GoStoreButton", TextWriter.Null);
            Assert.True(Find<B09_CurrencyShopWindowViewController>().SoftParentGO.activeSelf);

            WindowMgr.NavigateTo(WindowId.P302_Purchase, Assets.Load<P302_PurchaseWindowConfiguration>("NotEnoughCoinsConfiguration"));
            P302_PurchaseWindowViewController purchase = Find<P302_PurchaseWindowViewController>();
            // Buying the pack from the NotEnoughCoinsConfiguration purchase window closes it and
            // brings Soft from 3000 to 5000.
            Click(purchase.ItemParent.GetComponentInChildren<PurchaseInAppWithButton>());
            Assert.False(purchase.gameObject.activeSelf);
            Assert.Equal(5000u, Wallet.GetQuantityOfCurrency("Soft"));
        }

        [Fact]
        public void TheStarterPackCountsDownSellsItsContentsAndOffersItsLastChanceOnce()
        {
            WindowMgr.NavigateTo(WindowId.C02_Garage);
            Player.Wait(1f);
            Player.Execute("click StarterPackButton", TextWriter.Null);
            B11_BundleWindowViewController bundle = Find<B11_BundleWindowViewController>();
            Assert.Equal("-50%", bundle.DiscountLabel.text);
            Assert.Equal("Real value: 10.00", bundle.RealValueLabel.text);
            Assert.Equal("5.00", ((VALVAREXBuyProductButton)bundle.BuyButton).AmountLabel.text);
            // The bundle offers half off a real value of 10.00 at 5.00, and its countdown starts
            // just under 48 hours.
            Assert.StartsWith("47:59:", bundle.TimerLabel.text);

            // Paying for starter_pack first lets the buy succeed. The confirmation lists 100 Hard,
            // a Coupe with 20 blueprints and 10000 Soft, and Hard goes from 20 to 120.
            StoreController.Pay("starter_pack");
            Click(bundle.BuyButton);
            StarterPackConfirmation contents = Find<StarterPackConfirmation>();
            Assert.Equal(new[] { "100", "Coupe", "20", "10000" }, new[] { contents.HardCurrencyLabel.text, contents.CarNameLabel.text, contents.BlueprintCountLabel.text, contents.SoftCurrencyLabel.text });
            Assert.Equal(120u, Wallet.GetQuantityOfCurrency("Hard"));
            WindowMgr.Back();

            RevenueInAppAddonUserData offers = (RevenueInAppAddonUserData)GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(RevenueInAppBackendAddon.ADDON_TOKEN);
            // Ending the offer now and waiting a second swaps the timer for the last-chance label
            // and removes the garage entry point.
            offers.LimitedTimeOffers[0].EndTime = DateTime.UtcNow;
            Player.Wait(1f);
            Assert.True(bundle.LastChanceLabel.gameObject.activeSelf);
            Assert.False(bundle.TimerParent.activeSelf);
            Assert.Null(Find<EntryPointStarterPack>());

            // After a restart the garage shows no popup and no entry point, so the last chance is
            // not offered again.
            Start();
            WindowMgr.NavigateTo(WindowId.C02_Garage);
            Player.Settle();
            Assert.Null(WindowMgr.CurrentPopup);
            Assert.Null(Find<EntryPointStarterPack>());
        }
    }
}
