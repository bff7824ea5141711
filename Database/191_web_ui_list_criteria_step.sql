-- The web UI's (022 TormeVan) list criteria selector: a report's list criterion (ListCriteriaControl) opens the wizard
-- its criteria holder generates (ListWizardGenerator), whose steps are each the view ListCriteriaStep
-- (ListWizardStep.CreateViewRef), the control ListCriteriaSelector (XML/Common.xml). Re-runnable.
UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', '  <View Name="ListCriteriaStep" Title="Criteria" Control="ListCriteriaSelector" />
  </Views>\n</UMPConfig>')
WHERE metadata NOT LIKE '%<View Name="ListCriteriaStep"%';
