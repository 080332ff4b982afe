/*
 * Carries a role the server accepted, for the reducer to merge into state.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateRole;

public record UpdateRoleResultAction(Role Role);
