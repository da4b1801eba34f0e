// The bag, the shop and the dog-set prizes: the user's bag (World["bag"], rows {id, articleid, articleQy}) listed by
// backpack type, dropped and used; the store's goods (World["shop"]) sold, bought and bartered against the balance of
// the shop's currency (Routes.Currency.cs); the dog-set prizes (World["duihuan"]). World["articles"] gives each
// article's backpack type, sell price and the page that using it opens.
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        void AddBagRoutes()
        {
            Route("/game/getUserArticleid", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonArray result = new JsonArray();
                foreach (string type in World["articles"].AsObject().Select(a => (string)a.Value["backpackType"]).Distinct())
                {
                    JsonArray list = new JsonArray();
                    foreach (JsonNode i in Bag(req.Param("customerId")))
                        if ((int)i["articleQy"] > 0 && (string)Article((string)i["articleid"])?["backpackType"] == type)
                            list.Add(new JsonObject { ["id"] = (int)i["id"], ["articleid"] = (string)i["articleid"], ["articleQy"] = (int)i["articleQy"], ["time"] = (string)i["time"] ?? "", ["state"] = 1 });
                    result.Add(new JsonObject { ["backpackType"] = type, ["backpacklist"] = list, ["quantity"] = World["bagQuantity"].ToString() });
                }
                return Reply.Ok(result);
            });

            // itemid is the bag row's id.
            Route("/game/sanUserArticleid", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonNode row = Row(req, req.Param("itemid"));
                int n;
                if (row == null || !int.TryParse(req.Param("quantity"), out n) || n <= 0 || (int)row["articleQy"] < n) return Reply.Fail("物品数量不足");
                row["articleQy"] = (int)row["articleQy"] - n;
                return Reply.Ok("success");
            });

            // pId is the bag row's id; the reply is the page that the article opens.
            Route("/util/useArticle", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonNode row = Row(req, req.Param("pId"));
                string url = row == null || (int)row["articleQy"] <= 0 ? null : (string)Article((string)row["articleid"])["url"];
                if (string.IsNullOrEmpty(url)) return Reply.Fail("该物品不能使用");
                row["articleQy"] = (int)row["articleQy"] - 1;
                return Reply.Ok(url);
            });
        }

        JsonNode Article(string articleid) { return World["articles"][articleid ?? string.Empty]; }

        JsonNode Row(Request req, string id)
        {
            return Bag(req.Param("customerId")).FirstOrDefault(i => i["id"].ToString() == id);
        }
    }
}
