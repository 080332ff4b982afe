/*
 * Applies a role to the current ecosystem once the server has accepted it. The reducer finds the
 * role by id in the ecosystem's role list and copies name, description and references onto it. It
 * then pushes name and description into every copy of that role held by interactions, agents and
 * value chains, which hold their own role objects matched only by id. Nothing changes when no role
 * has the id.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateRole;

public static class Reducers
{
    [ReducerMethod]
    public static EcosystemState ReduceUpdateRoleResultAction(EcosystemState state, UpdateRoleResultAction action)
    {
        // The new record wraps the same ecosystem list and current ecosystem, so every edit below
        // is made on those objects in place.
        var newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);
        var roleToUpdate = newState.CurrentEcosystem.Roles.Find(role => role.Id.Equals(action.Role.Id));
        if(roleToUpdate is null)
        {
            return newState;
        }
        roleToUpdate.Name = action.Role.Name;
        roleToUpdate.Description = action.Role.Description;
        // References are copied only here. The role copies inside interactions, agents and value
        // chains get name and description alone.
        roleToUpdate.References = action.Role.References;
        UpdateInteractions(newState, roleToUpdate);
        UpdateAgents(newState, roleToUpdate);
        UpdateValueChains(newState, roleToUpdate);

        return newState;
    }

    private static void UpdateValueChains(EcosystemState newState, Role roleToUpdate)
    {
        foreach (var valueChain in newState.CurrentEcosystem.ValueChains)
        {
            valueChain.Roles.ForEach(role =>
            {
                if (role.Id == roleToUpdate.Id)
                {
                    role.Name = roleToUpdate.Name;
                    role.Description = roleToUpdate.Description;
                }
            });
        }
    }

    private static void UpdateInteractions(EcosystemState state, Role roleToUpdate)
    {
        var interactionsToUpdate = state.CurrentEcosystem.Interactions.Where(interaction => interaction.From.Id == roleToUpdate.Id ||
                                                                                interaction.To.Id == roleToUpdate.Id);
        foreach (var interaction in interactionsToUpdate)
        {
            // A role can be both ends of one interaction, so the two checks are separate ifs and
            // both ends get updated.
            if (interaction.From.Id == roleToUpdate.Id)
            {
                interaction.From.Name = roleToUpdate.Name;
                interaction.From.Description = roleToUpdate.Description;
            }
            if (interaction.To.Id == roleToUpdate.Id)
            {
                interaction.To.Name = roleToUpdate.Name;
                interaction.To.Description = roleToUpdate.Description;
            }
        }
    }

    private static void UpdateAgents(EcosystemState state, Role roleToUpdate)
    {
        foreach (var agent in state.CurrentEcosystem.Agents)
        {
            agent.Roles.ForEach(role =>
            {
                if (role.Id == roleToUpdate.Id)
                {
                    role.Name = roleToUpdate.Name;
                    role.Description = roleToUpdate.Description;
                }
            });
        }
    }
}
