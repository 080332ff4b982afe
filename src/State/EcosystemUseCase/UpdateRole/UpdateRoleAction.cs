/*
 * Carries a role edit to the effect that saves it on the server.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateRole;

public record UpdateRoleAction(Role Role);
