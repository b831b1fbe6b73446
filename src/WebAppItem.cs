/*
 * Pairs a target URL with the list text shown for it.
 */
namespace LannoVia
{
    public class WebAppItem
    {
        public string Title { get; set; }
        public string Url { get; set; }
    }
}
