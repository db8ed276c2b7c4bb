// Stand-in game server for running the client without the real one: the lobby's avatar messages (show, switch, buy).
using System.Collections;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        void AddLobby()
        {
            Master.Handlers["AvatarShow"] = AvatarShow;
            Master.Handlers["AvatarSwitch"] = AvatarSwitch;
            Master.Handlers["AvatarBuy"] = AvatarBuy;
        }

        CharacterData Character(string id) => Data.Avatars.SelectMany(v => v.Characters).FirstOrDefault(c => c.Id == id);

        /// <summary>A character with no price is free: every account owns it.</summary>
        static bool Owns(Account acc, CharacterData c) => (c.Cash == 0 && c.Tokens == 0) || acc.Owned.Contains(c.Id);

        /// <summary>[model] → one row per character of the model: [id, int cash, int tokens, int status (1 ToBuy, 2 Owned)].</summary>
        void AvatarShow(Session s, ArrayList a)
        {
            AvatarInfo model = Data.Avatars.FirstOrDefault(v => v.Model == (string)a[0]);
            s.Send("AvatarShow", (model?.Characters ?? new()).Select(c => (object)new ArrayList { c.Id, c.Cash, c.Tokens, Owns(s.Account, c) ? 2 : 1 }).ToArray());
        }

        /// <summary>[characterId] → [characterId, bool]: true selects a character the account owns.</summary>
        void AvatarSwitch(Session s, ArrayList a)
        {
            CharacterData c = Character((string)a[0]);
            bool ok = c != null && Owns(s.Account, c);
            if (ok)
            {
                s.Account.Selected = c.Id;
                Accounts.Save();
            }
            s.Send("AvatarSwitch", a[0], ok);
        }

        /// <summary>
        /// [characterId, "C" (cash) | "T" (tokens)] → Currency, then [characterId, true]: the price in that currency
        /// is deducted and the character owned; [characterId, false] when it is owned, has no price in that currency
        /// (not for sale) or costs more than the balance.
        /// </summary>
        void AvatarBuy(Session s, ArrayList a)
        {
            Account acc = s.Account;
            CharacterData c = Character((string)a[0]);
            bool cash = (string)a[1] == "C";
            int price = c == null || Owns(acc, c) ? 0 : cash ? c.Cash : c.Tokens;
            bool ok = price > 0 && price <= (cash ? acc.Cash : acc.Tokens);
            if (ok)
            {
                if (cash) acc.Cash -= price;
                else acc.Tokens -= price;
                acc.Owned.Add(c.Id);
                Accounts.Save();
                s.Send("Currency", acc.Cash, acc.Tokens);
            }
            s.Send("AvatarBuy", a[0], ok);
        }
    }
}
