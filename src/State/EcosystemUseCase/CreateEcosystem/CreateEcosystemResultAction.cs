/*
 * Carries the ecosystem returned by the server; both the create and copy effects dispatch it.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateEcosystem;

using EcosystemMapGenerator.Core.Domain.Model;

public class CreateEcosystemResultAction
{
	public Ecosystem Ecosystem { get; }

	public CreateEcosystemResultAction(Ecosystem ecosystem)
	{
		Ecosystem = ecosystem;
	}
}
