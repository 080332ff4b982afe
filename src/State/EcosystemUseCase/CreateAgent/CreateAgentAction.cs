/*
 * Carries an agent that its effect posts to ecosystem/agent.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateAgent;

public class CreateAgentAction
{
	public Agent Agent { get; }

	public CreateAgentAction(Agent agent)
	{
		Agent = agent;
	}
}
