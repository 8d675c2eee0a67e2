// Stand-in for the receipt-check tangle data of Unity IAP (GooglePlayTangle, AppleTangle): holds no data.
public static class GooglePlayTangle
{
    public static byte[] Data() => new byte[0];
}

public static class AppleTangle
{
    public static byte[] Data() => new byte[0];
}
