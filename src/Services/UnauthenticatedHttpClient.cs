/*
 * Holds one HttpClient and hands it out as it is; GetBaseUrl gives null when the client has no
 * BaseAddress.
 */
using System.Net.Http;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Services
{
    public class UnauthenticatedHttpClient
    {
        private readonly HttpClient _httpClient;
        public UnauthenticatedHttpClient(HttpClient httpClient) => _httpClient = httpClient;
        public string GetBaseUrl() => _httpClient.BaseAddress?.ToString();
        public HttpClient GetClient() => _httpClient;
    }
}
