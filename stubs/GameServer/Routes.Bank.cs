// The bank card paths. The treasure box's credit card (/kotlin): each user's application state (-1 none, 0 waiting
// for the bank, 99 to be written again, 1 approved; the last two are the bank's to set) and the application, which
// stores the name and phone, sets the state to waiting and answers the bank's page. The bag's 卡券 steps
// (/game/TorneRia*, /game/usrActivation): the gift state (10000 not applied, 10001 applied, 10002 passed, 10003
// refused; the last two the bank's) with the banks' addresses, the gift application, and the step articles 140002
// (open once applied) and 140003 (open once 140002 is activated), each answered as 10000 open, 10001 not yet open,
// 10002 activated. The bank stands in as bankCards.review: its answer by the application's phone.
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        void AddBankRoutes()
        {
            Route("/kotlin/creditcardStatus", req =>
            {
                JsonObject card = BankCard(req);
                if (card == null) return Reply.Fail("用户不存在");
                card["clicked"] = true;
                string state = card["card"].ToJsonString();
                Review(card, "card", "phoneNum", 0, 1, 99);
                return Reply.Ok(state);
            });

            // Whether the user has tapped the treasure box (asked its card state): 1 shows the bag's 卡券 page.
            Route("/game/TorneRiaIsExist", req =>
            {
                JsonObject card = BankCard(req);
                return card == null ? Reply.Fail("用户不存在") : Reply.Ok(new JsonObject { ["status"] = card["clicked"] != null ? 1 : 0 });
            });

            Route("/kotlin/registUsr", req =>
            {
                JsonObject card = BankCard(req);
                string name = req.Param("name"), phone = req.Param("phoneNum");
                if (card == null) return Reply.Fail("用户不存在");
                if (string.IsNullOrEmpty(name) || phone == null || phone.Length != 11) return Reply.Fail("姓名或手机号有误");
                card["name"] = name;
                card["phoneNum"] = phone;
                card["card"] = 0;
                return Reply.Ok((string)World["bankCards"]["applyUrl"] + "?phoneNum=" + phone);
            });

            Route("/game/TorneRiaStatus", req =>
            {
                JsonObject card = BankCard(req);
                if (card == null) return Reply.Fail("用户不存在");
                int gift = (int)card["gift"];
                Review(card, "gift", "customerNumber", 10001, 10002, 10003);
                return BankState(gift);
            });

            Route("/game/TorneRiaBankH5", req =>
            {
                JsonObject card = BankCard(req);
                string name = req.Param("customerName"), phone = req.Param("customerNumber");
                if (card == null) return Reply.Fail("用户不存在");
                if ((int)card["gift"] != 10000) return Reply.Fail("已申请");
                if (string.IsNullOrEmpty(name) || phone == null || phone.Length != 11) return Reply.Fail("姓名或手机号有误");
                card["customerName"] = name;
                card["customerNumber"] = phone;
                card["gift"] = 10001;
                return Reply.Ok((string)World["bankCards"]["giftUrl"] + "?customerNumber=" + phone);
            });

            Route("/game/TorneRiaActivation", req =>
            {
                JsonObject card = BankCard(req);
                int step = StepState(card, req.Param("articleId"));
                return step < 0 ? Reply.Fail("物品不存在") : BankState(step);
            });

            Route("/game/usrActivation", req =>
            {
                JsonObject card = BankCard(req);
                int step = StepState(card, req.Param("articleId"));
                if (step < 0) return Reply.Fail("物品不存在");
                if (step != 10000) return Reply.Fail(step == 10002 ? "已激活" : "未开放");
                card["activated"].AsArray().Add(req.Param("articleId"));
                return Reply.Ok("1");
            });
        }

        // The user's bank record, made at its first call: no card application, the gift not applied.
        JsonObject BankCard(Request req)
        {
            if (User(req) == null) return null;
            JsonObject users = World["bankCards"]["users"].AsObject();
            string id = req.Param("customerId");
            if (users[id] == null) users[id] = new JsonObject { ["card"] = -1, ["gift"] = 10000, ["activated"] = new JsonArray() };
            return users[id].AsObject();
        }

        // The bank answers an application that the user has once been shown waiting: by its phone in bankCards.review
        // (true approves, false refuses); a phone that the review does not name stays waiting.
        void Review(JsonObject card, string state, string phone, int waiting, int approved, int refused)
        {
            JsonNode answer = World["bankCards"]["review"][(string)card[phone] ?? ""];
            if ((int)card[state] == waiting && answer != null) card[state] = (bool)answer ? approved : refused;
        }

        // A step article's state for the user, -1 for an article that is no step.
        static int StepState(JsonObject card, string article)
        {
            if (card == null || (article != "140002" && article != "140003")) return -1;
            int gift = (int)card["gift"];
            bool done = false, prev = false;
            foreach (JsonNode a in card["activated"].AsArray())
            {
                done |= (string)a == article;
                prev |= (string)a == "140002";
            }
            if (gift == 10003) return 10003;
            if (done) return 10002;
            return (article == "140002" ? gift != 10000 : prev) ? 10000 : 10001;
        }

        // {flag, msg, result: {status}, location: the banks' addresses}, as jsondata_User_State and Isalive read it.
        Reply BankState(int status)
        {
            JsonArray location = new JsonArray();
            foreach (JsonNode bank in World["banks"].AsArray()) location.Add((string)bank["loc"]);
            JsonObject o = new JsonObject { ["flag"] = 1, ["msg"] = "success", ["result"] = new JsonObject { ["status"] = status }, ["location"] = location };
            return Reply.Text(EncryDES.Encrypt(o.ToJsonString()));
        }
    }
}
