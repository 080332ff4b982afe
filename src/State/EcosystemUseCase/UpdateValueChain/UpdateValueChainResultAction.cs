using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateValueChain;

/// <summary>
/// Carries the chain that the backend accepted.
/// </summary>
public record UpdateValueChainResultAction(ValueChain ValueChain);
