/*
 * Carries the fetched user to the reducer. The constructor accepts null, so ApplicationUser can
 * hold null despite its non-nullable type.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.ApplicationUserUseCase.ReadApplicationUser;

public class ReadApplicationUserResultAction
{
    public ApplicationUser ApplicationUser { get; set; }

    public ReadApplicationUserResultAction(ApplicationUser? applicationUser)
    {
        ApplicationUser = applicationUser;
    }
}
