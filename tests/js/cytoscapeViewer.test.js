// Headless checks of src/wwwroot/js/cytoscapeViewer.js (run: node --test tests/js/).
const test = require('node:test');
const assert = require('node:assert');
const viewer = require('../../src/wwwroot/js/cytoscapeViewer.js');

const role = (Id, Name) => ({ Id, Name, Description: '', EcosystemId: 'e', References: '', ValueChainId: 'vc' });
const r1 = role('r1', 'Producer'), r2 = role('r2', 'Consumer');
const types = { magenta: 'Monetary Value', gray: 'Intangible Value', darkorange: 'Goods', royalblue: 'Information', limegreen: 'Data' };
const interactions = Object.entries(types).map(([color, Name], n) => ({
  Id: 'i-' + color, FromId: n % 2 ? 'r2' : 'r1', From: n % 2 ? r2 : r1, ToId: n % 2 ? 'r1' : 'r2', To: n % 2 ? r1 : r2,
  InteractionTypeId: 't' + n, InteractionType: { Id: 't' + n, Name, Description: '' }, Cardinality: 1,
  Label: n ? '' : 'pays', References: '' }));
const agent = { Id: 'a1', Name: 'Farmer', Description: '', EcosystemId: 'e', AgentType: 1, Roles: [r1], References: '', ValueChainId: 'vc' };
const ecosystem = { Id: 'e', Name: 'Eco', Description: '', IsPublic: false, ApplicationUserId: 'u', SavedLayout: null,
  Roles: [r1, r2], Agents: [agent], Interactions: interactions, ValueChains: [{ Id: 'vc', Name: 'Food', Roles: [r1, r2], Agents: [agent] }] };

test('render draws roles, agent, value chain and coloured interactions; save/load and filter work', (t) => {
  t.after(() => viewer.destroy());
  viewer.render(JSON.stringify(ecosystem));
  let cy = viewer.cy();
  for (const id of ['r1', 'r2']) {
    assert.ok(cy.$id(id).hasClass('role'), id + ' is a role');
    assert.strictEqual(cy.$id(id).parent().id(), 'vc', id + ' inside the value chain');
  }
  const a = cy.$id('a1');
  assert.ok(a.hasClass('agent') && a.hasClass('actor') && !a.hasClass('object'), 'agent is an actor');
  assert.strictEqual(a.parent().id(), 'vc');
  assert.ok(cy.$id('vc').hasClass('value-chain'));
  assert.strictEqual(a.edgesWith(cy.$id('r1')).length, 1, 'agent joined to its role');
  for (const [color, name] of Object.entries(types)) {
    const i = interactions.find((x) => x.Id === 'i-' + color), e = cy.$id(i.Id);
    assert.ok(e.isEdge() && e.hasClass('interaction'), name + ' edge');
    assert.deepStrictEqual([e.source().id(), e.target().id()], [i.FromId, i.ToId]);
    assert.strictEqual(e.data('color'), color, name + ' colour');
    assert.strictEqual(e.data('label'), i.Label || name);
    assert.strictEqual(cy.elements(`[color = '${color}']`).length, 1);
  }
  assert.strictEqual(cy.nodes().length, 4);
  assert.strictEqual(cy.edges('.interaction').length, 5);

  cy.$id('r1').position({ x: 123, y: 45 });
  const saved = JSON.stringify(viewer.save());
  viewer.load(saved);
  cy = viewer.cy();
  assert.deepStrictEqual(cy.nodes().map((n) => n.id()).sort(), ['a1', 'r1', 'r2', 'vc']);
  assert.deepStrictEqual(cy.$id('r1').position(), { x: 123, y: 45 });
  assert.strictEqual(cy.$id('r2').parent().id(), 'vc');
  assert.strictEqual(cy.$id('i-gray').data('color'), 'gray');

  viewer.filter('.role', false);
  assert.ok(cy.nodes('.role').every((n) => !n.visible()), 'roles hidden');
  assert.ok(cy.edges('.interaction').every((e) => !e.visible()), 'their edges hidden');
  assert.ok(cy.$id('a1').visible());
  viewer.filter('.role', true);
  viewer.filter("[color = 'magenta']", false);
  assert.deepStrictEqual(cy.edges(':visible.interaction').map((e) => e.id()).sort(),
    ['i-darkorange', 'i-gray', 'i-limegreen', 'i-royalblue']);
});
