/*
 * A user known only by an Id string.
 */
namespace EcosystemMapGenerator.Core.Domain.Model;

public class ApplicationUser
{
    public string Id { get; set; }
}
