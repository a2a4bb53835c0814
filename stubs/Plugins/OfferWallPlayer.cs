// Stand-in hook, not an SDK: what the player earns in the next offer wall (set by the example's `earn N`).
public static class OfferWallPlayer
{
    public static int earned;

    public static int Take()
    {
        int n = earned;
        earned = 0;
        return n;
    }
}
