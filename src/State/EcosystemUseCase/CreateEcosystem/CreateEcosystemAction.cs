/*
 * Carries a new ecosystem that its effect posts to the server before it enters state.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateEcosystem;

using EcosystemMapGenerator.Core.Domain.Model;

public class CreateEcosystemAction
{
	public Ecosystem Ecosystem { get; }

	public CreateEcosystemAction(Ecosystem ecosystem)
	{
		Ecosystem = ecosystem;
	}
}
