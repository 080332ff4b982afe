/*
 * Carries a value chain edit to the effect that saves it on the server.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateValueChain;

public record UpdateValueChainAction(ValueChain ValueChain);
