/*
 * Walks the bank-card flow from the map's treasure box: the application form, the bank's answer
 * shown as tips on later box visits, and the bag's card page with its three steps. Apply fills in
 * and sends the form and returns the screen. Card is the server's record for user 20001, and the
 * tests read or set its card, name, gift and activated fields to set up a state before the client
 * next asks. OpenCards visits the box, leaves its form and opens the bag's third tab.
 */
using System.Text.Json.Nodes;
using Player;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class BankTests : GameTest
    {
        /// <summary>
        /// Box already carries its click verb, so it is passed to Run as a whole step.
        /// </summary>
        const string Box = "click map/X/Y/MapRole/baoxiang", Form = "mainui/bank_cardinterface/", Steps = "mainui/bagpanel/ScrollView/Content/page2/kaquanContent/cardSteps/";

        JsonNode Card { get { return Server.World["bankCards"]["users"]["20001"]; } }

        string Apply(string name, string phone)
        {
            // Types both fields, sends, waits for the reply and returns the screen dump for the
            // caller to check.
            return Run("type " + Form + "nameInput " + name, "type " + Form + "phoneInput " + phone, "click " + Form + "cardButton", "idle", "screen");
        }

        [Fact]
        public void TheBoxOpensTheCardFormAndAnApplicationOpensTheBanksPageThenTheWaitingTip()
        {
            // Opening the box with no application yet shows the form itself.
            Assert.Contains("  bank_cardinterface\n", Run("idle", Box, "idle", "screen").Replace("\r", ""));
            string screen = Apply("张三", "13800001111");
            Assert.DoesNotContain("bank_cardinterface", screen);
            Assert.Contains("web: https://card.bank.example/apply?phoneNum=13800001111", screen);
            // card reads 0 after sending, while the warning test shows -1 for a user who never
            // sent.
            Assert.Equal(0, (int)Card["card"]);
            Assert.Equal("张三", (string)Card["name"]);

            // Each later box visit shows the bank's current answer, which here is still pending.
            Assert.Contains("bank_tipWait", Run(Box, "idle", "screen"));
            Assert.DoesNotContain("bank_tipWait", Run("click mainui/bank_tipWait/okButton", "screen"));

            // The waiting tip's gift button leads into the bag's 卡券 page, and no tip stays behind it.
            Run(Box, "idle");
            Touch("mainui/bank_tipWait/giftButton");
            Touch("mainui/bank_tipWait/bank_gotoBackInfo/gotoBankButton");
            screen = Run("idle", "screen");
            // _00Text is the first card step's label, so finding it shows the bag's card page is
            // open.
            Assert.Contains("_00Text \"查看详情\"", screen);
            Assert.DoesNotContain("bank_tipWait", screen);
            NoExceptions();
        }

        [Fact]
        public void ANameNotEndingInAChineseCharacterOrAPhoneNotOf11DigitsOpensTheWarningAndSendsNothing()
        {
            Run("idle", Box, "idle");
            // Two bad inputs, each with one bad field: a name ending in a Latin letter, and a
            // phone of ten digits.
            foreach (string[] input in new[] { new[] { "张三a", "13800001111" }, new[] { "张三", "1380000111" } })
            {
                string screen = Apply(input[0], input[1]);
                Assert.Contains("bank_warnPanel", screen);
                // The form stays open behind the warning so the input can be corrected.
                Assert.Contains("bank_cardinterface", screen);
                Assert.DoesNotContain("bank_warnPanel", Run("click mainui/bank_warnPanel/exitButton", "screen"));
            }
            // Nothing reached the server: the card field stays -1 and no web page opened.
            Assert.Equal(-1, (int)Card["card"]);
            Assert.DoesNotContain("web:", Run("screen"));
        }

        [Fact]
        public void TheBanksRefusalLeadsBackToTheFormAndItsApprovalShowsTheSuccessTip()
        {
            // The shipped world's bank refuses 13800003333 and approves 13800002222, each after one waiting tip.
            Run("idle", Box, "idle");
            Apply("张三", "13800003333");
            // The first visit after sending shows the waiting tip; the answer comes on the next
            // visit.
            Run(Box, "idle", "click mainui/bank_tipWait/okButton");
            Assert.Contains("bank_tip_write_again", Run(Box, "idle", "screen"));
            // Going back to the form from the refusal tip also closes the tip.
            string screen = Run("click mainui/bank_tip_write_again/gotoButton", "screen");
            Assert.DoesNotContain("bank_tip_write_again", screen);
            Assert.Contains("bank_cardinterface", screen);

            Apply("张三", "13800002222");
            Run(Box, "idle", "click mainui/bank_tipWait/okButton");
            Assert.Contains("bank_tip_bankSuccess", Run(Box, "idle", "screen"));
            Assert.DoesNotContain("bank_tip_bankSuccess", Run("click mainui/bank_tip_bankSuccess/okButton", "screen"));
            NoExceptions();
        }

        [Fact]
        public void TheMallsOfferOkLeadsIntoTheTreasureBox()
        {
            // The mall's store item opens an activity info panel, whose ok is pressed next.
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
            // The status request gets no reply; the loading panel must still end hidden and no
            // bank panel must open.
            Server.Unanswered.Add("/kotlin/creditcardStatus");
            string screen = Run(Box, "idle", "screen");
            Assert.Contains("LoadingPanel [hidden]", screen);
            Assert.DoesNotContain("bank_", screen);
        }

        string OpenCards() { return Run("idle", Box, "idle", "click " + Form + "exitButton", "click mainui/map_window_mainui/packageButton", "idle", "click mainui/bagpanel/tabs/tab2", "idle", "screen"); }
        /// <summary>
        /// activeSelf, so a step image is judged by its own flag whatever its parents show.
        /// </summary>
        static bool Shown(string path) { return Commands.Find(path).activeSelf; }
        static Button Btn(string path) { return Commands.Find(path).GetComponent<Button>(); }

        [Fact]
        public void TheCardPageAppliesForTheGiftThenActivatesStepTwoAndClaimsStepThree()
        {
            Run("idle", "click mainui/map_window_mainui/packageButton", "idle");
            // Before any box visit, the card page's content is hidden.
            Assert.False(Shown("mainui/bagpanel/ScrollView/Content/page2/kaquanContent"));
            Run("click mainui/bagpanel/backButton");
            OpenCards();
            // Both later steps start with their image shown.
            Assert.True(Shown(Steps + "_01/_01image") && Shown(Steps + "_02/_02image"));
            Touch(Steps + "_00");
            Run("idle");
            // Each bank address ends in CRLF, including the last one.
            Assert.Equal("天府大道北段1700号\r\n天府大道中段666号\r\n", Commands.Find("mainui/bank_giftInfoPanel/bankInfo").GetComponent<Text>().text);
            Run("type mainui/bank_giftInfoPanel/nameInputField 张三", "type mainui/bank_giftInfoPanel/phoneInputField 13800001111");
            Touch("mainui/bank_giftInfoPanel/goforApplyButton");
            string screen = Run("idle", "screen");
            Assert.Contains("web: https://card.bank.example/gift?customerNumber=13800001111", screen);
            Assert.DoesNotContain("bank_giftInfoPanel", screen);
            // The server records gift 10001 for the applicant, and step two's image goes away.
            Assert.Equal(10001, (int)Card["gift"]);
            Assert.False(Shown(Steps + "_01/_01image"));

            Touch(Steps + "_01");
            Assert.Contains("mText \"激活\"", Run("idle", "screen"));
            Touch("mainui/bank_stepTwoPanel/jihuoButton");
            Assert.Contains("mText \"已激活\"", Run("idle", "screen"));
            // After activating, the button is disabled and step three's image is hidden too;
            // either flag still on fails the check.
            Assert.False(Btn("mainui/bank_stepTwoPanel/jihuoButton").enabled || Shown(Steps + "_02/_02image"));

            Touch("mainui/bank_stepTwoPanel/exitButton");
            Touch(Steps + "_02");
            Run("idle");
            Touch("mainui/bank_GetPrize/jibuoButton");
            Assert.Contains("mText \"已激活\"", Run("idle", "screen"));
            // Steps two and three each added an id to the server's activated list, in that order.
            Assert.Equal("[\"140002\",\"140003\"]", Card["activated"].ToJsonString());
            NoExceptions();
        }

        [Fact]
        public void TheCardPageShowsTheGiftStateAndTheSuccessTipsAwardOpensItWithTheStepsOfThatState()
        {
            // Gift 10001 is set on the server before the page opens, so step one shows the bank
            // address list.
            Card["gift"] = 10001;
            OpenCards();
            Assert.Contains("bankText \"天府大道北段1700号", Run("click " + Steps + "_00", "idle", "screen"));
            // Changed to 10003 between visits, reopening the step shows the error panel instead.
            Card["gift"] = 10003;
            Assert.Contains("bank_ErrorInfo", Run("click mainui/bank_alreadyApply/button", "click " + Steps + "_00", "idle", "screen"));

            // card 1 with gift 10002 makes the box show the success tip, whose award leads into
            // the bag.
            Card["card"] = 1;
            Card["gift"] = 10002;
            Run("click mainui/bank_ErrorInfo/exitButton", "click mainui/bagpanel/backButton", Box, "idle");
            Touch("mainui/bank_tip_bankSuccess/awardButton");
            Touch("mainui/bank_tip_bankSuccess/bank_awarkPanel/gotoBackpack");
            string screen = Run("idle", "screen");
            // The first step now reads as passed.
            Assert.Contains("_00Text \"已通过\"", screen);
            Assert.DoesNotContain("bank_tip_bankSuccess", screen);
            Run("click " + Steps + "_02", "idle");
            // In this state step three's button is disabled while step two's stays enabled.
            Assert.False(Btn("mainui/bank_GetPrize/jibuoButton").enabled);
            Run("click mainui/bank_GetPrize/exitButton", "click " + Steps + "_01", "idle");
            Assert.True(Btn("mainui/bank_stepTwoPanel/jihuoButton").enabled);
            NoExceptions();
        }
    }
}
