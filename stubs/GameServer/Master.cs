// Stand-in game server for running the client without the real one: the master server's message handlers.
using System;
using System.Collections;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>
        /// Echoes the client's [serverType, fileTime]; PingSender's [-1f] gets this server's type
        /// and the current file time.
        /// </summary>
        void Ping(Session s, ArrayList a)
        {
            if (a.Count == 2 && a[0] is int && a[1] is long)
                s.Send("Ping", a[0], a[1]);
            else
                s.Send("Ping", s.Host.ServerType, DateTime.Now.ToFileTime());
        }

        /// <summary>[countries, languages], each a list of Hashtables {id, Symbol, Nazwa, NazwaOficjalna}.</summary>
        void Init(Session s, ArrayList a)
        {
            s.Send("Init", new ArrayList(Data.Countries.Select(Row).ToArray()), new ArrayList(Data.Languages.Select(Row).ToArray()));
        }

        static Hashtable Row(CountryData c) => new Hashtable { ["id"] = c.Id, ["Symbol"] = c.Symbol, ["Nazwa"] = c.Name, ["NazwaOficjalna"] = c.OfficialName };

        /// <summary>[nick, email, pass, countryId] → [true, token] or [false, errorKey].</summary>
        void Register(Session s, ArrayList a)
        {
            if (a.Count < 4 || !(a[0] is string nick) || !(a[1] is string email) || !(a[2] is string pass) || !(a[3] is int country))
            {
                s.Send("Register", false, "ErrorWrongRequest");
                return;
            }
            string error = string.IsNullOrWhiteSpace(nick) ? "ErrorNickRequired" : string.IsNullOrWhiteSpace(email) ? "ErrorEmailRequired"
                : pass == "" ? "ErrorPasswordRequired" : null;
            Account acc = error != null ? null : Accounts.Add(new Account
            {
                Nick = nick.Trim(), Email = email.Trim(), CountryId = country,
                Cash = Data.Settings.StartCash, Tokens = Data.Settings.StartTokens, Selected = Data.Avatars[0].Characters[0].Id,
            }, pass);
            error ??= acc == null ? "ErrorEmailAlreadyUsed" : null;
            s.Send("Register", error == null, error ?? Accounts.Token(acc));
        }

        /// <summary>
        /// [version, "EmailPass", email, pass] or [version, "Token", token] →
        /// [true, uid, token, nick, selectedCharacterId] then Currency, or [false, errorKey].
        /// </summary>
        void Login(Session s, ArrayList a)
        {
            Account acc = null;
            string error = null;
            string version = a.Count > 0 ? a[0] as string : null, type = a.Count > 1 ? a[1] as string : null;
            string v2 = a.Count > 2 ? a[2] as string : null, v3 = a.Count > 3 ? a[3] as string : null;
            if (version == null || v2 == null || (type != "Token" && (type != "EmailPass" || v3 == null)))
                error = "ErrorWrongRequest";
            else if (version != Data.Settings.Version)
                error = "ErrorWrongVersion";
            else if (type == "Token")
                error = (acc = Accounts.ByToken(v2)) == null ? "ErrorInvalidToken" : null;
            else if ((acc = Accounts.ByEmail(v2.Trim())) == null)
                error = "ErrorUserNameDoesntExist";
            else if (!Accounts.CheckPass(acc, v3))
                error = "ErrorPasswordDoesntMatch";
            if (error != null)
            {
                s.Send("Login", false, error);
                return;
            }
            s.Account = acc;
            s.Send("Login", true, acc.Uid, Accounts.Token(acc), acc.Nick, acc.Selected);
            s.Send("Currency", acc.Cash, acc.Tokens);
        }

        /// <summary>One row per avatar model: [model, short HP, DEF, AP, CRT, float ASPD, MSPD].</summary>
        void Fighters(Session s, ArrayList a)
        {
            s.Send("Fighters", Data.Avatars.Select(v => (object)new ArrayList { v.Model, v.HP, v.DEF, v.AP, v.CRT, v.ASPD, v.MSPD }).ToArray());
        }
    }
}
