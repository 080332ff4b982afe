/*
 * Carries the fetched value chains plus the ecosystem Id they were requested for; the reducer
 * assigns ValueChains to the current ecosystem.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllValueChains;

public class ReadAllValueChainsResultAction
{
    public string EcosystemId { get; }
    public List<ValueChain> ValueChains { get; }

    public ReadAllValueChainsResultAction(string ecosystemId, List<ValueChain> valueChains)
    {
        EcosystemId = ecosystemId;
        ValueChains = valueChains;
    }
}
