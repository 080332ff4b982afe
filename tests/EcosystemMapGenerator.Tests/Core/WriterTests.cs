/*
 * Builds a small market ecosystem and checks the Excel workbook that Writer.Write returns as a
 * stream. The workbook has one sheet per kind of element, in a fixed order, and each sheet holds
 * the element names.
 */
using EcosystemMapGenerator.Core.Application.Services.CsvWriter;
using EcosystemMapGenerator.Core.Domain.Enums;
using EcosystemMapGenerator.Core.Domain.Model;
using MiniExcelLibs;

namespace EcosystemMapGenerator.Tests.Core;

public class WriterTests
{
    [Fact]
    public void WritesOneSheetForEachKindOfElement()
    {
        var buyer = new Role { Id = "r1", Name = "Buyer" };
        var seller = new Role { Id = "r2", Name = "Seller" };
        var ecosystem = new Ecosystem
        {
            Name = "Market",
            Roles = { buyer, seller },
            Agents = { new Agent { Name = "Household", AgentType = AgentType.Actor, Roles = { buyer } } },
            Interactions = { new Interaction { From = buyer, To = seller, InteractionType = new InteractionType { Name = "Goods" }, Label = "buys" } },
            ValueChains = { new ValueChain { Name = "Retail", Roles = { buyer, seller } } }
        };

        using var stream = Writer.Write(ecosystem);

        // The stream comes back rewound to the start, so it can be read straight away without
        // seeking.
        Assert.Equal(0, stream.Position);
        Assert.Equal(new[] { "Value Chains", "Roles", "Agents", "Interactions" }, MiniExcel.GetSheetNames(stream));
        // Cells flattens a sheet into its cell values joined by '|', row by row, with null cells
        // as empty text. Without a header row, the first row is read as data too.
        string Cells(string sheet) => string.Join("|", MiniExcel.Query(stream, sheetName: sheet)
            .SelectMany(row => ((IDictionary<string, object>)row).Values).Select(value => value?.ToString()));
        Assert.Contains("Retail", Cells("Value Chains"));
        // The trailing '|' shows that another cell follows the role name in its row.
        Assert.Contains("Buyer|", Cells("Roles"));
        Assert.Contains("Seller|", Cells("Roles"));
        Assert.Contains("Household", Cells("Agents"));
        // An interaction row lists the From role's name, the To role's name and then the
        // interaction type's name, in that order.
        Assert.Contains("Buyer|Seller|Goods", Cells("Interactions"));
    }
}
