/*
 * Carries the agent the server accepted, for the reducer to copy into the current ecosystem.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateAgent;

public class UpdateAgentResultAction
{
    public Agent Agent { get; }

    public UpdateAgentResultAction(Agent agent)
    {
        Agent = agent;
    }
}
