/*
 * Read-only state slice holding the application user fetched from the server, or null before any
 * fetch result arrives.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.ApplicationUserUseCase;

public class ApplicationUserState
{
    public ApplicationUser? ApplicationUser { get; }

	public ApplicationUserState(ApplicationUser? applicationUser)
	{
		ApplicationUser = applicationUser;
	}
}
