using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteValueChain;

/// <summary>
/// This carries the value chain to delete; only its Id is used.
/// </summary>
public class DeleteValueChainAction
{
	public ValueChain ValueChain { get; set; }

	public DeleteValueChainAction(ValueChain valueChain)
	{
		ValueChain = valueChain;
	}
}
