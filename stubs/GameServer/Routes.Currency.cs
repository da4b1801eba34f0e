// The currencies that several parts share (the exchanges, the shop, the games' coins): each user's balance of each
// goodsType, queried, added to and spent, and the goods on offer for a currency.
using System.Globalization;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        void AddCurrencyRoutes()
        {
            Route("/activityConfiguration/activityCurrencyQuery", req => Balance(req, 0f));
            Route("/activityConfiguration/activityCurrencyAdd", req => Balance(req, Amount(req)));
            Route("/activityConfiguration/activityCurrencyReduce", req => Balance(req, -Amount(req)));
            Route("/activityConfiguration/activityCargoInquiries", req =>
            {
                JsonNode goods = World["cargo"][req.Param("goodsType") ?? string.Empty];
                return Reply.Ok(goods ?? new JsonArray());
            });
        }

        static float Amount(Request req)
        {
            float n;
            return float.TryParse(req.Param("numberCurrency"), NumberStyles.Float, CultureInfo.InvariantCulture, out n) ? n : 0f;
        }

        // Changes the user's balance of the request's goodsType by delta (a spend beyond the balance is refused) and
        // answers the balance, under each name that the clients read it by.
        Reply Balance(Request req, float delta)
        {
            string type = req.Param("goodsType");
            int t;
            if (User(req) == null) return Reply.Fail("用户不存在");
            if (!int.TryParse(type, out t)) return Reply.Fail("货币类型错误");
            JsonObject all = World["currencies"].AsObject();
            string id = req.Param("customerId");
            if (all[id] == null) all[id] = new JsonObject();
            JsonObject mine = all[id].AsObject();
            float balance = mine[type] != null ? float.Parse(mine[type].ToJsonString(), CultureInfo.InvariantCulture) : 0f;
            if (balance + delta < 0) return Reply.Fail("余额不足");
            balance += delta;
            mine[type] = balance == (int)balance ? JsonValue.Create((int)balance) : JsonValue.Create(balance);
            return Reply.Ok(new JsonObject { ["numberCurrency"] = balance, ["num"] = balance, ["currentnum"] = balance });
        }
    }
}
