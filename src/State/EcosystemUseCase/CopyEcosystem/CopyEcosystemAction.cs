/*
 * Carries the ecosystem to copy. Its effect posts it to a path built from its Id and passes the
 * reply through the create result, so the copy is appended like a new ecosystem.
 */
using Fluxor;
using EcosystemMapGenerator.Core.Domain.Model;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateEcosystem;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CopyEcosystem;

public class CopyEcosystemAction
{
    public Ecosystem Ecosystem { get; }

    public CopyEcosystemAction(Ecosystem ecosystem)
    {
        Ecosystem = ecosystem;
    }
}
