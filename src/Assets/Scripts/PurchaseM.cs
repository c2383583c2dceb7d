using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace CompleteProject
{
    /// <summary>
    /// Connects the game to Unity Purchasing. It registers three non-consumable products and starts
    /// purchases. When a purchase completes, it saves the unlocks and refreshes the shop's lock
    /// overlays.
    /// </summary>
    public class PurchaseM : MonoBehaviour, IStoreListener
    {

        public UILabel uilConfirm;

        // store

        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        /// <summary>
        /// Both references are static, so they outlive this component. A later instance finds them
        /// already set and does not initialize again.
        /// </summary>
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        // 각각 실제 아이템의 이름
        private static string noconsumable_item_1 = "jikobukken_skipbutton_noad";
        private static string noconsumable_item_2 = "jikobukken_activeskipbutton";
        private static string noconsumable_item_3 = "jikobukken_noad";

        // 인앱구매 ID 스트링
        private static string noconsumable_itemID_01 = "jikobukken_skipbutton_noad";
        /// <summary>
        /// Each store ID is the same string on both App Store and Google Play, and it equals the
        /// matching product name above.
        /// </summary>
        private static string noconsumable_itemID_02 = "jikobukken_activeskipbutton";
        private static string noconsumable_itemID_03 = "jikobukken_noad";

        private static System.Action<bool> ip;

        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
        }

        /// <summary>
        /// Initialization is asynchronous. The result arrives later through OnInitialized or
        /// OnInitializeFailed.
        /// </summary>
        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
            // As a non-consumable, ownership stays with the store account, so a restore can
            // deliver this product again through ProcessPurchase.
            builder.AddProduct(noconsumable_item_1, ProductType.NonConsumable, new IDs()
            {
                {noconsumable_itemID_01, AppleAppStore.Name },
                {noconsumable_itemID_01, GooglePlay.Name },
            });
            builder.AddProduct(noconsumable_item_2, ProductType.NonConsumable, new IDs()
            {
                {noconsumable_itemID_02, AppleAppStore.Name },
                {noconsumable_itemID_02, GooglePlay.Name },
            });
            builder.AddProduct(noconsumable_item_3, ProductType.NonConsumable, new IDs()
            {
                {noconsumable_itemID_03, AppleAppStore.Name },
                {noconsumable_itemID_03, GooglePlay.Name },
            });

            // Until OnInitialized runs, IsInitialized stays false and BuyProductID does nothing.
            UnityPurchasing.Initialize(this, builder);
        }
        private bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        public void BuyConsumable()
        {
        }

        public void BuyNonConsumable()
        {
        }

        public void BuySubscription()
        {
        }

        public void buyProduct(string[] sArry)
        {
            // Only the first element is used. A null or empty array throws here, before any
            // purchase is started.
            BuyProductID(sArry[0]);
        }

        void BuyProductID(string productId)
        {
            // This is cleared before the initialization check, so it is set even when no purchase
            // is started.
            AdsViewSeting.Instance.ApplicationPauseAdView = false;

            try
            {
                // If Purchasing has been initialized ...
                if (IsInitialized())
                {
                    // ... look up the Product reference with the general product identifier and the Purchasing 
                    // system's products collection.
                    Product product = m_StoreController.products.WithID(productId);

                    // If the look up found a product for this device's store and that product is ready to be sold ... 
                    if (product != null && product.availableToPurchase)
                    {
                        // ... buy the product.
                        m_StoreController.InitiatePurchase(product);
                    }

                    // Otherwise ...
                    else
                    {

                    }
                }
                // Otherwise ...
                else
                {
                }
            }
            catch (System.Exception)
            {
            }
        }

        // 스토어 에서 지원하는 구매 복원 기능 구현
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                return;
            }
            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

                // 결과 값을 받아서 처리하는 콜백을 작성할수 없어서 람다로 콜백을 작성해두고 전달
                apple.RestoreTransactions((result) =>
                {
                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
            }
        }

        #region IStoreListener

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            UnityEngine.Debug.Log("OnInitializedOnInitializedOnInitialized");
            // Purchasing has succeeded initializing. Collect our Purchasing references.          
            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;

            // Prices are read by position, so the collection needs at least three products. The
            // controller references are stored first, so a throw here still leaves purchasing
            // usable.
            AppManager.instance.strItem1Price = controller.products.all[0].metadata.localizedPriceString;
            AppManager.instance.strItem2Price = controller.products.all[1].metadata.localizedPriceString;
            AppManager.instance.strItem3Price = controller.products.all[2].metadata.localizedPriceString;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.

        }

        /// <summary>
        /// Runs for each completed purchase and for purchases delivered again on restore. Returning
        /// Complete tells Unity Purchasing the transaction is finished, so it is not delivered
        /// again. The id checks are separate ifs: a known id runs one branch and an unknown id runs
        /// none.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            if (String.Equals(args.purchasedProduct.definition.id, noconsumable_item_1, StringComparison.Ordinal))
            {
                // The bundle grants both unlocks. It sets both flags and all three stored keys, so
                // products 2 and 3 have nothing left to add.
                AppManager.instance.bkakinSkipBtn = true;
                AppManager.instance.bkakinNoAd = true;
                PPManager.instance.setPPPurchase("allactive");
                PPManager.instance.setPPPurchase("skipactive");
                PPManager.instance.setPPPurchase("noadactive");
                AdsManager.instance.ctrlShowBanner((int)AdsManager.enumADPos.POS_LEFT, false);           // 좌하단
                AdsManager.instance.ctrlShowBanner((int)AdsManager.enumADPos.POS_RIGHT, false);      // 우하단
                AdsManager.instance.Set_AdsView(0);      // AdsView 
            }
            if (String.Equals(args.purchasedProduct.definition.id, noconsumable_item_2, StringComparison.Ordinal))
            {
                AppManager.instance.bkakinSkipBtn = true;
                PPManager.instance.setPPPurchase("skipactive");
            }
            // Or ... a non-consumable product has been purchased by this user.
            if (String.Equals(args.purchasedProduct.definition.id, noconsumable_item_3, StringComparison.Ordinal))
            {
                AppManager.instance.bkakinNoAd = true;
                PPManager.instance.setPPPurchase("noadactive");
                AdsManager.instance.ctrlShowBanner((int)AdsManager.enumADPos.POS_LEFT, false);           // 좌하단
                AdsManager.instance.ctrlShowBanner((int)AdsManager.enumADPos.POS_RIGHT, false);      // 우하단
                AdsManager.instance.Set_AdsView(0);      // AdsView 
            }

            // The unlocks are already saved above. The shop UI is refreshed only when it is open,
            // and the purchase is completed either way.
            GameObject GO = GameObject.Find("shop(Clone)");
            if (GO == null)
            {
                return PurchaseProcessingResult.Complete;
            }

            // Overlays follow the stored keys, not the purchased product. Buying both single items
            // therefore also locks the bundle button.
            if (PPManager.instance.getPPPurchase("skipactive") == "1")
            {
                GameObject.Find("shop(Clone)").transform.FindChild("Btn/skipBtn/Lock").gameObject.SetActive(true);
            }

            if (PPManager.instance.getPPPurchase("noadactive") == "1")
            {
                GameObject.Find("shop(Clone)").transform.FindChild("Btn/noadBtn/Lock").gameObject.SetActive(true);
            }

            if (PPManager.instance.getPPPurchase("skipactive") == "1" && PPManager.instance.getPPPurchase("noadactive") == "1")
            {
                GameObject.Find("shop(Clone)").transform.FindChild("Btn/puratinaBtn/Lock").gameObject.SetActive(true);
            }

            return PurchaseProcessingResult.Complete;

        }



        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
        }

        #endregion IStoreListener

    }
}
