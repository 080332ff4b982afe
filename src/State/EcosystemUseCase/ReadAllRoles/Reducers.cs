/*
 * Stores the fetched role list on the current ecosystem.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllRoles;

public static class Reducers
{
    [ReducerMethod]
    public static EcosystemState ReduceReadAllRolesResultAction(EcosystemState state, ReadAllRolesResultAction action)
    {
        // The nested initializer sets Roles on the existing CurrentEcosystem object; it does not
        // replace that object.
        return new EcosystemState(state.Ecosystems, state.CurrentEcosystem){CurrentEcosystem = {Roles = action.Roles}};
    }
}
