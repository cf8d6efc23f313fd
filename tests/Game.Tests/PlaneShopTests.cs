/*
 * Checks the plane select screen and plane purchases by driving GameRun from the intro, mostly
 * over a save built beforehand with SavedGame.Make. The first test starts with a new player, who
 * is offered only training. It then uses a save with progress and a discount to check prices, lock
 * messages, a level's filtered list and the discount label further down the scroll. The second
 * test buys two planes and checks the coins taken. It also checks the two ways the unlocked popup
 * goes on, skipping training or starting it. The third test checks that a declined, locked or
 * unaffordable purchase changes no coins, analytics or ownership.
 */
using Xunit;

namespace Game.Tests
{
    public class PlaneShopTests
    {
        /// <summary>
        /// End timestamp of plane 7's discount. The -20% label expected later shows that the
        /// discount still counts as running when the list is built.
        /// </summary>
        private const long FarFuture = 4000000000L;

        [Fact]
        public void PlaneSelectListsThePlanesAndShowsTheSelectedOnesPanel()
        {
            using (GameRun Run = GameRun.AtIntro())
            {
                string Screen = Run.Do("tap IntroPlay", "wait 1", "look");
                Assert.Contains("Trainer 152\n:star: seats: 2 :star:", Screen);
                Assert.Contains("start\ntraining", Screen);
                // A new player who picks another plane gets the training-required message, and the
                // selection stays on plane 0.
                Screen = Run.Do("tap Plane2", "look");
                Assert.Contains("training required!", Screen);
                Assert.Equal(0, PlaneManager.Instance.SelectedPlaneID);
            }

            string DataPath = SavedGame.Make(Save =>
            {
                SavedGame.Complete(Save, 3, 0, 1, 2, 4);
                Save.PlaneInfo[7].DiscountPercentage = 20;
                Save.PlaneInfo[7].DiscountEndTimestamp = FarFuture;
            });
            using (GameRun Run = GameRun.AtIntro(DataPath))
            {
                string Screen = Run.Do("tap IntroPlay", "wait 1", "tap Level0", "wait 1", "tap BriefContinue", "wait 1", "look");
                Assert.Contains("trainer\nseabird\ncessna\nglobalmaster\nboing 747", Screen);

                Screen = Run.Do("tap Plane2", "wait 1", "look");
                Assert.Contains("Cessna Skyhawk\n:star: seats: 4 :star:\n[459F49]$[-] [FFCA28]1,000[-]", Screen);
                Assert.Contains("buy\n", Screen);
                Assert.Equal(0.35f, PlaneManager.Instance.PlaneSelectRightInfo.SpeedValueWidget.rightAnchor.relative);
                Assert.Equal(0.85f, PlaneManager.Instance.PlaneSelectRightInfo.HandlingValueWidget.rightAnchor.relative);
                // Plane 7 costs 2,500 when bought without a discount in the next test, where coins
                // go from 4,000 to 1,500. The 20% discount therefore shows here as 2,000.
                Assert.Contains("[459F49]$[-] [FFCA28]2,000[-]", Run.Do("tap Plane7", "wait 1", "look"));
                // Locked planes show what they need instead of a price: stars for plane 4 and a
                // pilot requirement for plane 1.
                Assert.Contains("55 stars to unlock\n", Run.Do("tap Plane4", "wait 1", "look"));
                Assert.Contains("pilot to unlock\n", Run.Do("tap Plane1", "wait 1", "look"));

                // The plane list for level 9 starts at cessna and has no trainer, so the list
                // offered depends on the level chosen.
                Screen = Run.Do("tap Back", "wait 1", "tap LevelSelectNextPage", "wait 1", "tap Level9", "wait 1", "tap BriefContinue", "wait 1", "look");
                Assert.Contains("screens: PlaneSelect", Screen);
                Assert.Contains("cessna\natr72", Screen);
                Assert.DoesNotContain("trainer", Screen);

                // Dragging the list 700 left brings the later planes into view, including the -20%
                // label the save set on plane 7.
                Screen = Run.Do("tap CloseMessagePopup", "tap Back", "wait 1", "tap Level0", "wait 1", "tap BriefContinue", "wait 1", "drag PlaneScrollView -700 0", "wait 1", "look");
                Assert.Contains("atr72\n-20%\nfirefighter\natr42\nfirebird\nnp50", Screen);
            }
        }

        [Fact]
        public void BuyingAPlaneTakesItsCoinsAndOffersTraining()
        {
            string DataPath = SavedGame.Make(Save =>
            {
                SavedGame.Complete(Save, 3, 0);
                Save.CoinInfo = 5000;
            });
            using (GameRun Run = GameRun.AtIntro(DataPath))
            {
                Run.Do("tap IntroPlay", "wait 1", "tap Level0", "wait 1", "tap BriefContinue", "wait 1", "tap Plane2", "wait 1");
                // With 5,000 coins the Cessna's 1,000 can be paid, so the purchase question is
                // asked instead of the coin shop.
                string Screen = Run.Do("tap RightPlaneSelectButton", "look");
                Assert.Contains("Purchase plane?", Screen);
                Assert.Contains("Cessna Skyhawk[-][/c]\n\nfor $:space:[c]1,000[/c]?", Screen);

                Screen = Run.Do("tap QuestionPopupYes", "wait 2", "look");
                Assert.Contains("screens: PlaneSelect, PlaneUnlockedPopup", Screen);
                Assert.Contains("You now own [c]Cessna Skyhawk![/c]", Screen);
                Assert.Contains("[FFFFFF]4,000[-]", Screen);
                Assert.Equal(4000, SaveDataManager.Instance.CoinInfo);
                Assert.True(SaveDataManager.Instance.PlaneInfo[2].IsOwned);

                Screen = Run.Do("tap PlaneUnlockedPopupBoxSkip", "wait 1", "look");
                Assert.Contains("training skipped!", Screen);
                Assert.Contains("play\n", Screen);
                Assert.True(SaveDataManager.Instance.PlaneInfo[2].HasCompletedTraining);

                // Plane 7's 2,500 taken from the remaining 4,000 leaves 1,500.
                Run.Do("tap CloseMessagePopup", "tap Plane7", "wait 1", "tap RightPlaneSelectButton", "tap QuestionPopupYes", "wait 1");
                Assert.Equal(1500, SaveDataManager.Instance.CoinInfo);
                // Tapping the popup box instead of skip goes on to loading the training flight,
                // and training stays not completed.
                string Started = Run.Do("tap PlaneUnlockedPopupBox", "wait 1", "look");
                Assert.Contains("OpenScreen Loading", Started);
                Assert.DoesNotContain("PlaneUnlockedPopup", Started);
                Assert.False(SaveDataManager.Instance.PlaneInfo[7].HasCompletedTraining);
            }
        }

        [Fact]
        public void PurchasesThatCannotGoThroughTakeNothing()
        {
            string DataPath = SavedGame.Make(Save =>
            {
                SavedGame.Complete(Save, 3, 0);
                Save.CoinInfo = 1200;
            });
            using (GameRun Run = GameRun.AtIntro(DataPath))
            {
                // 1,200 coins are enough for the Cessna's 1,000, so only the No answer keeps it
                // unowned. They are short of plane 7's 2,500, so that purchase opens the coin
                // shop.
                Run.Do("tap IntroPlay", "wait 1", "tap Level0", "wait 1", "tap BriefContinue", "wait 1");

                Run.Do("tap Plane2", "wait 1", "tap RightPlaneSelectButton", "tap QuestionPopupNo");
                Assert.False(SaveDataManager.Instance.PlaneInfo[2].IsOwned);

                Assert.Contains("plane locked!\ncollect all 100 free flight rings", Run.Do("tap Plane5", "wait 1", "tap RightPlaneSelectButton", "look"));
                Run.Do("tap CloseMessagePopup");

                string Screen = Run.Do("tap Plane7", "wait 1", "tap RightPlaneSelectButton", "wait 1", "look");
                Assert.Contains("screens: PlaneSelect, IABMoreCoins", Screen);
                // Coin pack taps during the test run must add no coins and no purchased money. The
                // checks after closing the shop require 1,200 coins and a TotalMoneyPurchased of
                // 0.
                Run.Do("tap IABPurchaseCoinPack1", "tap IABPurchaseCoinPack3", "wait 1");
                Assert.Contains("screens: PlaneSelect\n", Run.Do("tap CloseIABMoreCoins", "wait 1", "look"));

                Assert.Equal(1200, SaveDataManager.Instance.CoinInfo);
                Assert.Equal(0, SaveDataManager.Instance.PlayerAnalytics.TotalMoneyPurchased);
                Assert.False(SaveDataManager.Instance.PlaneInfo[7].IsOwned);
                Assert.False(SaveDataManager.Instance.PlaneInfo[5].IsOwned);
            }
        }
    }
}
