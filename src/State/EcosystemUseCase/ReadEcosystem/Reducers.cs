/*
 * Loads a fetched ecosystem's header data into the current ecosystem in state.
 */
using Fluxor;
using Ecosystem = EcosystemMapGenerator.Core.Domain.Model.Ecosystem;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadEcosystem
{
    public static class Reducers
    {
        [ReducerMethod]
        public static EcosystemState ReduceReadEcosystemResultAction(EcosystemState state, ReadEcosystemResultAction action)
        {
            // Fields are written onto the object held by the incoming state, and only these six
            // values change. The Agents, Roles, Interactions and ValueChains lists stay as they
            // were, since the ReadAll reducers set those.
            var currentEcosystem = state.CurrentEcosystem;
            currentEcosystem.ApplicationUserId = action.Ecosystem.ApplicationUserId;
            currentEcosystem.Id = action.Ecosystem.Id;
            currentEcosystem.Name = action.Ecosystem.Name;
            currentEcosystem.Description = action.Ecosystem.Description;
            currentEcosystem.IsPublic = action.Ecosystem.IsPublic;
            currentEcosystem.SavedLayout = action.Ecosystem.SavedLayout;

            return new EcosystemState(state.Ecosystems, currentEcosystem);
        }
    }
}
