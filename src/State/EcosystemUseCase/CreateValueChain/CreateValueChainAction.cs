/*
 * Carries a value chain, with the roles and agents it claims, for its effect to post.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateValueChain;

public class CreateValueChainAction
{
	public ValueChain ValueChain { get; set; }

	public CreateValueChainAction(ValueChain valueChain)
	{
		ValueChain = valueChain;
	}
}
