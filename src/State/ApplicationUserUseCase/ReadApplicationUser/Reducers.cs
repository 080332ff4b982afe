/*
 * Replaces the whole ApplicationUserState with a new one holding the fetched user and ignores the
 * previous state, so a null result clears the user.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.ApplicationUserUseCase.ReadApplicationUser;

public static class Reducers
{
    [ReducerMethod]
    public static ApplicationUserState ReduceReadApplicationUserResultAction(ApplicationUserState state, ReadApplicationUserResultAction action)
    {
        return new ApplicationUserState(action.ApplicationUser);
    }
}
