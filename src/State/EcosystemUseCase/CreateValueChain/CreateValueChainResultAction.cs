/*
 * Carries the stored value chain whose Roles and Agents the reducer uses to reassign membership.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateValueChain;

public class CreateValueChainResultAction
{
    public ValueChain ValueChain { get; }

    public CreateValueChainResultAction(ValueChain valueChain)
    {
        ValueChain = valueChain;
    }
}
