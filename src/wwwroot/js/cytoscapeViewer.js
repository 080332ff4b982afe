/*
 * Diagram script for the Ecosystem Viewer (Components/CytoscapeViewer/Viewer.razor.cs).
 * Defines window.CytoscapeViewer: render(ecosystemJson), load(savedLayoutJson), save(), layout(),
 * fit(), png(name, full), filter(selector, show). Draws into #cytoscape-viewer with the global
 * `cytoscape` (lib/cytoscape.min.js, loaded first); headless when there is no such element (node tests).
 */
(function (root) {
  'use strict';
  var cytoscape = root.cytoscape || (typeof require === 'function' ? require('cytoscape') : null);

  // Interaction type name -> colour; Viewer's filter selectors use these values ([color = '...']).
  var COLORS = {
    'Monetary Value': 'magenta',
    'Intangible Value': 'gray',
    'Goods': 'darkorange',
    'Information': 'royalblue',
    'Data': 'limegreen'
  };
  var DEFAULT_COLOR = 'black';

  var STYLE = [
    { selector: 'node', style: { 'label': 'data(label)', 'text-valign': 'center', 'text-halign': 'center',
      'text-wrap': 'wrap', 'text-max-width': 100, 'font-size': 11 } },
    { selector: 'node.role', style: { 'shape': 'round-rectangle', 'width': 110, 'height': 45,
      'background-color': '#dfe9f5', 'border-width': 1, 'border-color': '#5b7ba3' } },
    { selector: 'node.agent', style: { 'shape': 'ellipse', 'width': 60, 'height': 60,
      'background-color': '#f3e6c8', 'border-width': 1, 'border-color': '#a3865b' } },
    { selector: 'node.object', style: { 'shape': 'diamond' } },
    { selector: 'node.value-chain', style: { 'shape': 'round-rectangle', 'background-color': '#f7f7f7',
      'background-opacity': 0.6, 'border-style': 'dashed', 'border-color': '#888', 'text-valign': 'top',
      'font-weight': 'bold', 'padding': 20 } },
    { selector: 'edge', style: { 'width': 1.5, 'curve-style': 'bezier', 'font-size': 10 } },
    { selector: 'edge.agent-role', style: { 'line-style': 'dashed', 'line-color': '#aaa' } },
    { selector: 'edge.interaction', style: { 'label': 'data(label)', 'line-color': 'data(color)',
      'target-arrow-color': 'data(color)', 'target-arrow-shape': 'triangle', 'width': 2,
      'text-rotation': 'autorotate', 'text-background-color': '#fff', 'text-background-opacity': 0.8 } }
  ];

  var cy = null;

  function create(options) {
    if (cy) cy.destroy();
    var container = typeof document !== 'undefined' ? document.getElementById('cytoscape-viewer') : null;
    var base = container
      ? { container: container, style: STYLE }
      : { headless: true, styleEnabled: true, style: STYLE };
    cy = cytoscape(Object.assign(base, options));
    return cy;
  }

  function parse(json) { return typeof json === 'string' ? JSON.parse(json) : json; }

  // Ecosystem (PascalCase, as System.Text.Json writes it) -> cytoscape element definitions.
  function elementsOf(eco) {
    var nodes = [], edges = [], ids = {}, parentOf = {};
    (eco.ValueChains || []).forEach(function (vc) {
      ids[vc.Id] = true;
      nodes.push({ group: 'nodes', classes: 'value-chain', data: { id: vc.Id, label: vc.Name || '' } });
      (vc.Roles || []).concat(vc.Agents || []).forEach(function (e) { if (e && e.Id) parentOf[e.Id] = vc.Id; });
    });
    function parent(e) {
      var p = (e.ValueChainId && ids[e.ValueChainId]) ? e.ValueChainId : parentOf[e.Id];
      return p && ids[p] ? p : undefined;
    }
    (eco.Roles || []).forEach(function (r) {
      ids[r.Id] = true;
      nodes.push({ group: 'nodes', classes: 'role', data: { id: r.Id, label: r.Name || '', parent: parent(r) } });
    });
    (eco.Agents || []).forEach(function (a) {
      ids[a.Id] = true;
      var kind = a.AgentType === 2 || a.AgentType === 'Object' ? ' object' : a.AgentType === 1 || a.AgentType === 'Actor' ? ' actor' : '';
      nodes.push({ group: 'nodes', classes: 'agent' + kind, data: { id: a.Id, label: a.Name || '', parent: parent(a) } });
      (a.Roles || []).forEach(function (r) {
        if (r && ids[r.Id]) edges.push({ group: 'edges', classes: 'agent-role',
          data: { id: a.Id + '->' + r.Id, source: a.Id, target: r.Id } });
      });
    });
    (eco.Interactions || []).forEach(function (i) {
      var from = i.FromId || (i.From && i.From.Id), to = i.ToId || (i.To && i.To.Id);
      if (!ids[from] || !ids[to]) return; // an edge needs both ends
      var type = (i.InteractionType && i.InteractionType.Name) || '';
      edges.push({ group: 'edges', classes: 'interaction', data: {
        id: i.Id, source: from, target: to, label: i.Label || type, type: type,
        color: COLORS[type] || DEFAULT_COLOR, cardinality: i.Cardinality } });
    });
    return nodes.concat(edges);
  }

  var CytoscapeViewer = {
    COLORS: COLORS,
    cy: function () { return cy; },
    render: function (ecosystemJson) {
      create({ elements: elementsOf(parse(ecosystemJson)) });
      CytoscapeViewer.layout();
    },
    load: function (savedLayoutJson) {
      var saved = parse(savedLayoutJson) || {};
      var options = { elements: saved.elements || [], layout: { name: 'preset' } };
      if (typeof saved.zoom === 'number') options.zoom = saved.zoom;
      if (saved.pan) options.pan = saved.pan;
      create(options);
    },
    save: function () { return cy ? cy.json() : null; },
    layout: function () {
      if (cy) cy.layout({ name: 'cose', animate: !cy.headless(), nodeDimensionsIncludeLabels: true, padding: 30 }).run();
    },
    fit: function () { if (cy) cy.fit(); },
    png: function (name, full) {
      if (!cy) return;
      var url = URL.createObjectURL(cy.png({ full: !!full, output: 'blob', bg: 'white' }));
      var a = document.createElement('a');
      a.href = url;
      a.download = (name || 'ecosystem') + '.png';
      document.body.appendChild(a);
      a.click();
      document.body.removeChild(a);
      setTimeout(function () { URL.revokeObjectURL(url); }, 1000);
    },
    // display:none on a node hides its connected edges too.
    filter: function (selector, show) {
      if (cy) cy.elements(selector).style('display', show ? 'element' : 'none');
    },
    destroy: function () { if (cy) { cy.destroy(); cy = null; } }
  };

  root.CytoscapeViewer = CytoscapeViewer;
  if (typeof module !== 'undefined' && module.exports) module.exports = CytoscapeViewer;
})(typeof window !== 'undefined' ? window : globalThis);
