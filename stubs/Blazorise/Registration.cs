// Stand-in for Blazorise, written from the project's callers: service registration and the Font Awesome names.
using Microsoft.Extensions.DependencyInjection;

namespace Blazorise
{
    public static class BlazoriseServiceCollectionExtensions
    {
        // The stand-in's components need no services; this keeps Program.cs's call.
        public static IServiceCollection AddBlazorise(this IServiceCollection services) => services;
    }
}

namespace Blazorise.Icons.FontAwesome
{
    public static class FontAwesomeServiceCollectionExtensions
    {
        // Font Awesome 5 is the only icon set here and Icon maps names through FontAwesomeIcons itself,
        // so nothing needs registering (components also work without any registration, as in bUnit tests).
        public static IServiceCollection AddFontAwesomeIcons(this IServiceCollection services) => services;
    }

    public static class FontAwesomeIcons
    {
        private static readonly Dictionary<IconName, string> Names = new()
        {
            [IconName.Add] = "fas fa-plus",
            [IconName.Copy] = "fas fa-copy",
            [IconName.Edit] = "fas fa-edit",
            [IconName.Save] = "fas fa-save",
            [IconName.Ban] = "fas fa-ban",
        };

        private static readonly string[] Styles = { "fa", "fas", "far", "fab" };

        public static string ClassOf(object name) => name switch
        {
            IconName n => Names[n],
            string s when s.Split(' ').Any(Styles.Contains) => s,
            string s => "fas " + s,
            _ => null,
        };
    }
}
