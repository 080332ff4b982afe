/*
 * Carries the agent list fetched by ReadAllAgentsActionEffect to the reducer, which assigns it to
 * the current ecosystem's Agents.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllAgents;

public class ReadAllAgentsResultAction
{
    public List<Agent> Agents { get; }

    public ReadAllAgentsResultAction(List<Agent> agents)
    {
        Agents = agents;
    }
}
