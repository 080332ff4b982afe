/*
 * Replaces the ecosystem list in state with the fetched one.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllEcosystems
{
    public static class Reducers
    {
        [ReducerMethod]
        public static EcosystemState ReduceReadAllEcosystemsResultAction(EcosystemState state, ReadAllEcosystemsResultAction action)
        {
            // The current ecosystem is carried over unchanged; only the list changes.
            return new EcosystemState(action.Ecosystems, state.CurrentEcosystem);
        }
    }
}
