using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Entities;
using Xunit;

namespace AppServer.Tests
{
    [Collection("AppServer")]
    public class RuleTests
    {
        private readonly AppServerFixture _server;

        public RuleTests(AppServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void RuleEditorAddsEditsAndDeletesRulesInGroup()
        {
            string groupName = "Sites" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddRuleGroup(new RuleGroup { Name = groupName })));
            int groupId = _server.AsAdmin(c => c.GetRuleGroups()).Single(g => g.Name == groupName).ID;

            var paris = _server.AsAdmin(c => c.AddRule(new Rule { Name = "Paris clients", ClientSQL = "paris%", GroupID = groupId, TimeZoneID = -1 }));
            Assert.Equal((int)EDBResult.Success, paris["EDBResult"]);
            var lyon = _server.AsAdmin(c => c.AddRule(new Rule { Name = "Lyon clients", ClientSQL = "lyon%", GroupID = groupId, TimeZoneID = -1 }));
            Assert.Equal((int)EDBResult.NameCollision, _server.AsAdmin(c => c.AddRule(new Rule { Name = "Lyon clients", GroupID = groupId }))["EDBResult"]);
            Assert.Equal(new[] { "Paris clients", "Lyon clients" }, _server.AsAdmin(c => c.GetRulesByGroupId(groupId)).Select(r => r.Name).ToArray());

            Rule rule = _server.AsAdmin(c => c.GetRuleById((int)lyon["ruleID"]));
            rule.ClientSQL = "lyon-%";
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.UpdateRule(rule)));
            Assert.Equal("lyon-%", _server.AsAdmin(c => c.GetRuleById(rule.ID)).ClientSQL);

            _server.AsAdmin(c => c.DeleteRules(new List<int> { (int)paris["ruleID"] }));
            var left = _server.AsAdmin(c => c.GetRulesByGroupId(groupId)).Single();
            Assert.Equal(rule.ID, left.ID);
            Assert.Equal(1, left.EvaluationOrder);
        }

        [Fact]
        public void MovingUpRulesApartMovesEachOverTheRuleBeforeIt()
        {
            string groupName = "Sites" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddRuleGroup(new RuleGroup { Name = groupName })));
            int groupId = _server.AsAdmin(c => c.GetRuleGroups()).Single(g => g.Name == groupName).ID;
            var ids = new[] { "A", "B", "C", "D" }.ToDictionary(n => n, n => (int)_server.AsAdmin(c => c.AddRule(new Rule { Name = n, ClientSQL = n + "%", GroupID = groupId, TimeZoneID = -1 }))["ruleID"]);

            Assert.True(_server.AsAdmin(c => c.MoveUpRule(new List<int> { ids["B"], ids["D"] })));
            var rules = _server.AsAdmin(c => c.GetRulesByGroupId(groupId)).OrderBy(r => r.EvaluationOrder).ToList();
            Assert.Equal(new[] { "B", "A", "D", "C" }, rules.Select(r => r.Name).ToArray());
            Assert.Equal(new[] { 1, 2, 3, 4 }, rules.Select(r => r.EvaluationOrder).ToArray());
        }
    }
}
