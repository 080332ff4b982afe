/*
 * Applies a server-confirmed ecosystem edit to the matching entry in the ecosystem list, not to
 * the current ecosystem.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateEcosystem;

public static class Reducers
{
    [ReducerMethod]
    public static EcosystemState ReduceUpdateEcosystemResultAction(EcosystemState state, UpdateEcosystemResultAction action)
    {
        var newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);
        // If no listed ecosystem has the Id, state is returned unchanged; listed ecosystems need
        // non-null Ids.
        var ecosystemToUpdate = newState.Ecosystems.Find(ecosystem =>
            ecosystem.Id.Equals(action.Ecosystem.Id));
        if (ecosystemToUpdate is null)
        {
            return newState;
        }

        ecosystemToUpdate.Name = action.Ecosystem.Name;
        ecosystemToUpdate.Description = action.Ecosystem.Description;
        ecosystemToUpdate.IsPublic = action.Ecosystem.IsPublic;
        // An empty layout keeps the stored one: an existing "L1" with an incoming "" stays "L1",
        // while an incoming "L2" replaces it.
        ecosystemToUpdate.SavedLayout = string.IsNullOrEmpty(action.Ecosystem.SavedLayout) ? ecosystemToUpdate.SavedLayout : action.Ecosystem.SavedLayout;

        return newState;
    }
}
