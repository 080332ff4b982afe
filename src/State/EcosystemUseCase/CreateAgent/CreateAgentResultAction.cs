/*
 * Carries the agent returned by the server to the reducer that upserts it by Id.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateAgent;

public class CreateAgentResultAction
{
	public Agent Agent { get; }

	public CreateAgentResultAction(Agent agent)
	{
		Agent = agent;
	}
}
