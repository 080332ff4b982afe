/*
 * Turns an ecosystem into an in-memory Excel workbook through MiniExcel. Each of the four element
 * lists becomes one named sheet of flat rows. Linked roles and agents are reduced to
 * comma-separated names, and enums become their text. The caller gets the stream and disposes it.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using MiniExcelLibs;

namespace EcosystemMapGenerator.Core.Application.Services.CsvWriter;

/// <summary>
/// Writes an ecosystem as an Excel workbook with one sheet for each kind of element.
/// </summary>
public static class Writer
{
    public static Stream Write(Ecosystem ecosystem)
    {
        // Keys are the sheet names, and each value is a list of anonymous rows whose property
        // names become the header row. An interaction with no From, To or InteractionType gets
        // null in that cell through ?. instead of throwing.
        var sheets = new Dictionary<string, object>
        {
            ["Value Chains"] = ecosystem.ValueChains.Select(valueChain => new
            {
                valueChain.Name,
                valueChain.Description,
                Roles = string.Join(", ", valueChain.Roles.Select(role => role.Name)),
                Agents = string.Join(", ", valueChain.Agents.Select(agent => agent.Name))
            }).ToList(),
            ["Roles"] = ecosystem.Roles.Select(role => new
            {
                role.Name,
                role.Description,
                role.References
            }).ToList(),
            ["Agents"] = ecosystem.Agents.Select(agent => new
            {
                agent.Name,
                agent.Description,
                AgentType = agent.AgentType.ToString(),
                Roles = string.Join(", ", agent.Roles.Select(role => role.Name)),
                agent.References
            }).ToList(),
            ["Interactions"] = ecosystem.Interactions.Select(interaction => new
            {
                From = interaction.From?.Name,
                To = interaction.To?.Name,
                InteractionType = interaction.InteractionType?.Name,
                Cardinality = interaction.Cardinality.ToString(),
                interaction.Label,
                interaction.References
            }).ToList()
        };

        var stream = new MemoryStream();
        stream.SaveAs(sheets);
        // Writing moves the position past the data, so rewinding lets the caller read the workbook
        // from its first byte.
        stream.Position = 0;
        return stream;
    }
}
