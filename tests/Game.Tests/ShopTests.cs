/*
 * Checks the token shop and the set shop against the test server. Each test logs in an account
 * holding 50 tokens, opens a shop and waits for its items to appear. A token purchase goes through
 * UnityPurchasing. It fails unless PayNextPurchaseForTest was called, and a paid one is sent to
 * the server to be verified. A set purchase asks for confirmation and is paid from tokens.
 */
extern alias server;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    /// <summary>A new account (50 tokens) logged in, in the lobby.</summary>
    static Harness InLobby()
    {
        var h = new Harness();
        // 50 tokens cover ninja_red's price of 30 but not wrestler_gold's.
        h.LogIn(new server::GameServer.Account { Nick = "Shopper", Email = "shop@example.com", Tokens = 50, Selected = "ninja_black_01" });
        return h;
    }

    [Fact]
    public void TokenShopListsTheStoreProductsAndAnUnpaidPurchaseShowsTheErrorNamingTheItem()
    {
        using var h = InLobby();
        h.Type("click TokensShopOpener");
        Assert.True(h.StepUntil(() => h.Active("tokens_500")));
        // The product list is requested with no arguments.
        Assert.Contains("<- ShopTokens []", h.Output.ToString());
        string item = h.Type("show tokens_100");
        Assert.Contains("ItemName: active, text \"100 tokens\"", item);
        Assert.Contains("ItemPrice: active, text \"0.00 (tokens_100)\"", item);
        Assert.Contains("ItemAmount: active, text \"100\"", item);

        h.Type("click tokens_100");
        Assert.True(h.StepUntil(() => h.Active("InfoPopup")));
        Assert.Contains("100 tokens could not be bought", h.Type("show InfoText"));
        // An unpaid purchase fails on the client, so nothing is sent to the server for
        // verification.
        Assert.DoesNotContain("ShopTokensVerify", h.Output.ToString());
    }

    [Fact]
    public void APaidPurchaseIsVerifiedByTheServerWhichRefusesIt()
    {
        using var h = InLobby();
        h.Type("click TokensShopOpener");
        Assert.True(h.StepUntil(() => h.Active("tokens_100")));
        // The purchase that follows is paid, so its receipt is sent to the server.
        UnityPurchasing.PayNextPurchaseForTest();
        h.Type("click tokens_100");
        Assert.True(h.StepUntil(() => h.Active("InfoPopup")));
        // The server refuses the receipt, so the same error as for an unpaid purchase is shown.
        Assert.Contains("<- ShopTokensVerify [tokens_100, signature123, json321]", h.Output.ToString());
        Assert.Contains("100 tokens could not be bought", h.Type("show InfoText"));
        // The loading indicator is hidden again after the refusal.
        Assert.False(h.Active("TokensLoading"));
    }

    [Fact]
    public void SetsShowTimeLeftAndCostsAndABuyConfirmedWithYesDeductsTheTokens()
    {
        using var h = InLobby();
        h.Type("click SetsShopOpener");
        Assert.True(h.StepUntil(() => h.Active("ninja_red")));
        // Time left is shown as hours, minutes and seconds, and the hours may have any number of
        // digits.
        Assert.Matches("SetsTimeLeft: active, text \"[0-9]+:[0-5][0-9]:[0-5][0-9]\"", h.Type("show SetsTimeLeft"));
        var set = Harness.Find("ninja_red").GetComponent<SetShopButton>();
        Assert.Equal("ninja_red", set.icon.sprite.name);
        // The cast to Color32 compares exact bytes instead of float colour channels.
        Assert.Equal(new UnityEngine.Color32(0xB2, 0x22, 0x22, 255), (UnityEngine.Color32)set.colorImages[0].color);
        Assert.Contains("ItemPrice: active, text \"30<sprite name=\"Token\">\"", h.Type("show ninja_red"));

        h.Type("click wrestler_blue");
        // Clicking wrestler_blue opens no confirmation, unlike ninja_red.
        Assert.False(h.Active("YesNoPopup"));
        h.Type("click ninja_red");
        Assert.True(h.StepUntil(() => h.Active("YesNoPopup")));
        Assert.Contains("Do you want to buy Red ninja for 30", h.Type("show YesNoText"));
        h.Type("click NoButton");
        // Lets time pass so a purchase wrongly sent after No would reach the log.
        h.Step(0.3f);
        Assert.DoesNotContain("<- ShopSets [ninja_red]", h.Output.ToString());

        h.Type("click ninja_red");
        Assert.True(h.StepUntil(() => h.Active("YesNoPopup")));
        h.Type("click YesButton");
        // Waits until the tokens drop to 50 − 30 = 20 and ninja_red is active again.
        Assert.True(h.StepUntil(() => GameData.Currency.tokens == 20 && h.Active("ninja_red")));
        // A set the player owns shows a price of 0.
        Assert.Contains("ItemPrice: active, text \"0<sprite", h.Type("show ninja_red"));
        Assert.Contains("text \"20\"", h.Type("show TokensText"));
        // The server records the purchase as the owned character ninja_red_01.
        Assert.Contains("ninja_red_01", h.Server.Accounts.ByEmail("shop@example.com").Owned);
    }

    [Fact]
    public void ASetCostingMoreTokensThanThePlayerHasShowsNotEnoughTokens()
    {
        using var h = InLobby();
        h.Type("click SetsShopOpener");
        Assert.True(h.StepUntil(() => h.Active("wrestler_gold")));
        h.Type("click wrestler_gold");
        Assert.True(h.StepUntil(() => h.Active("InfoPopup")));
        Assert.Contains("You don't have enough tokens", h.Type("show InfoText"));
        // A set the player cannot afford shows the info popup instead of asking to confirm.
        Assert.False(h.Active("YesNoPopup"));
    }
}
