/*
 * Upserts the returned role into the current ecosystem's Roles by Id. A match is overwritten field
 * by field, and otherwise the role is appended. CurrentEcosystem must be non-null.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateRole;

public static class Reducers
{
    [ReducerMethod]
    public static EcosystemState ReduceCreateRoleResultAction(EcosystemState state,
        CreateRoleResultAction action)
    {
        EcosystemState newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);
        // Only Id, Name, Description and References are copied, so a matched role keeps the
        // ValueChainId the value-chain reducer set.
        Role? role = newState.CurrentEcosystem.Roles.Find(role => role.Id == action.Role.Id);
        if (role is not null)
        {
            role.Id = action.Role.Id;
            role.Name = action.Role.Name;
            role.Description = action.Role.Description;
            role.References = action.Role.References;
            return newState;
        }
        newState.CurrentEcosystem.Roles.Add(action.Role);
        return newState;
    }
}
