/*
 * Stores a freshly fetched agent list on the current ecosystem.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllAgents;

public static class Reducers
{
    [ReducerMethod]
    public static EcosystemState ReduceReadAllAgentsResultAction(EcosystemState state, ReadAllAgentsResultAction action)
    {
        // The nested initializer does not replace CurrentEcosystem; it sets Agents on the object
        // that property returns.
        return new EcosystemState(state.Ecosystems, state.CurrentEcosystem){CurrentEcosystem = {Agents = action.Agents}};
    }
}
