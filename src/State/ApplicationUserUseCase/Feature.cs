/*
 * Registers the ApplicationUser slice with Fluxor; it starts with no user until the read result
 * reducer replaces it.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.ApplicationUserUseCase;

public class Feature : Feature<ApplicationUserState>
{
    public override string GetName() => "ApplicationUser";

    protected override ApplicationUserState GetInitialState()
    {
        return new ApplicationUserState(null);
    }
}
