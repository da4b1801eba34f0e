using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    public class BankTests : GameTest
    {
        const string Box = "click map/X/Y/MapRole/baoxiang", Form = "mainui/bank_cardinterface/";

        JsonNode Card { get { return Server.World["bankCards"]["users"]["20001"]; } }

        string Apply(string name, string phone)
        {
            return Run("type " + Form + "nameInput " + name, "type " + Form + "phoneInput " + phone, "click " + Form + "cardButton", "idle", "screen");
        }

        [Fact]
        public void TheBoxOpensTheCardFormAndAnApplicationOpensTheBanksPageThenTheWaitingTip()
        {
            Assert.Contains("  bank_cardinterface\n", Run("idle", Box, "idle", "screen").Replace("\r", ""));
            string screen = Apply("张三", "13800001111");
            Assert.DoesNotContain("bank_cardinterface", screen);
            Assert.Contains("web: https://card.bank.example/apply?phoneNum=13800001111", screen);
            Assert.Equal(0, (int)Card["card"]);
            Assert.Equal("张三", (string)Card["name"]);

            Assert.Contains("bank_tipWait", Run(Box, "idle", "screen"));
            Assert.DoesNotContain("bank_tipWait", Run("click mainui/bank_tipWait/okButton", "screen"));
            NoExceptions();
        }

        [Fact]
        public void ANameNotEndingInAChineseCharacterOrAPhoneNotOf11DigitsOpensTheWarningAndSendsNothing()
        {
            Run("idle", Box, "idle");
            foreach (string[] input in new[] { new[] { "张三a", "13800001111" }, new[] { "张三", "1380000111" } })
            {
                string screen = Apply(input[0], input[1]);
                Assert.Contains("bank_warnPanel", screen);
                Assert.Contains("bank_cardinterface", screen);
                Assert.DoesNotContain("bank_warnPanel", Run("click mainui/bank_warnPanel/exitButton", "screen"));
            }
            Assert.Equal(-1, (int)Card["card"]);
            Assert.DoesNotContain("web:", Run("screen"));
        }

        [Fact]
        public void TheWriteAgainStateLeadsBackToTheFormAndTheApprovedStateShowsTheSuccessTip()
        {
            Card["card"] = 99;
            Assert.Contains("bank_tip_write_again", Run("idle", Box, "idle", "screen"));
            string screen = Run("click mainui/bank_tip_write_again/gotoButton", "screen");
            Assert.DoesNotContain("bank_tip_write_again", screen);
            Assert.Contains("bank_cardinterface", screen);

            Run("click " + Form + "exitButton");
            Card["card"] = 1;
            Assert.Contains("bank_tip_bankSuccess", Run(Box, "idle", "screen"));
            Assert.DoesNotContain("bank_tip_bankSuccess", Run("click mainui/bank_tip_bankSuccess/okButton", "screen"));
            NoExceptions();
        }

        [Fact]
        public void TheMallsOfferOkLeadsIntoTheTreasureBox()
        {
            Run("idle", "click map/X/Y/MapRole/mall", "idle", "click mainui/store_panel/Content/store_item(Clone)", "idle");
            string screen = Run("click mainui/store_avtivity_info_panel/okButton", "idle", "screen");
            Assert.DoesNotContain("store_avtivity_info_panel", screen);
            Assert.Contains("bank_cardinterface", screen);
            NoExceptions();
        }

        [Fact]
        public void AnUnansweredStateCheckClosesTheLoadingAndOpensNoPanel()
        {
            Run("idle");
            Server.Unanswered.Add("/kotlin/creditcardStatus");
            string screen = Run(Box, "idle", "screen");
            Assert.Contains("LoadingPanel [hidden]", screen);
            Assert.DoesNotContain("bank_", screen);
        }
    }
}
