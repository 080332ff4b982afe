/*
 * Request to save the given agent; UpdateAgentActionEffect sends it to the server.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateAgent;

public class UpdateAgentAction
{
    public Agent Agent { get; }

    public UpdateAgentAction(Agent agent)
    {
        Agent = agent;
    }
}
