public enum Currency
{
    Cash,
    Gold,
    Token
}
