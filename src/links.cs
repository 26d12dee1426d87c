public class links
{
    // Placeholders for the game's store page and social page.
    public static string rate_us_link = "https://example.com/store-page";
    public static string fb_link = "https://example.com/social-page";
}
