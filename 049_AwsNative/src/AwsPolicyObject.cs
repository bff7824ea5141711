/*
 * Reads one brace-delimited statement of a policy document as plain text and pulls out its Effect,
 * Action and Resource values by string search, not JSON parsing. ElementContainer.ProcessContent
 * finds the first occurrence of each key and orders the three by position. It hands each element
 * the text from just after its key up to just before the next key, or to the end of the content
 * for the last one. Each element subclass derives a flag or an ARN list from that slice, and
 * IsAllowAssumeRole and GetRolesArn read those results, so ProcessContent must be called first.
 */
namespace AwsNative
{

    enum ElementSectionName
    {
        Resources,
        Action,
        Effect
    };
    /// <summary>
    /// SectionStartAt is the offset of the key's opening quote and StartAt the offset just past the
    /// key's colon; EndAt is inclusive, so Content spans StartAt through EndAt.
    /// </summary>
    class ElementSection
    {
        public ElementSectionName Name { get; set; }
        public int SectionStartAt { get; set; }
        public int StartAt { get; set; }
        public int EndAt { get; set; }
        public string Content { get; set; }

    }
    class BaseElement
    {
        public ElementSection Raw { get; set; }
        /// <summary>
        /// Needs Raw set and endAt no smaller than Raw.StartAt - 1, or Substring throws; the
        /// placeholders with a null Raw built in ProcessContent never reach this method.
        /// </summary>
        public virtual void ProcessElement(string content, int endAt)
        {
            Raw.EndAt = endAt;
            Raw.Content = content.Substring(Raw.StartAt, endAt - Raw.StartAt + 1);
        }
    }
    class EffectElement : BaseElement
    {
        public static string Key = "\"Effect\":";
        public bool IsAllow { get; set; }
        public override void ProcessElement(string content, int endAt)
        {
            base.ProcessElement(content, endAt);
            IsAllow = false;
            // A quoted Allow anywhere in the slice counts, so "Allow", gives true and "Deny",
            // gives false.
            if (Raw.Content.IndexOf("\"Allow\"") >= 0)
            {
                IsAllow = true;
            }
        }
    }
    class ActionElement : BaseElement
    {
        public static string Key = "\"Action\":";
        public bool HasAssumeRole { get; set; }
        public override void ProcessElement(string content, int endAt)
        {
            base.ProcessElement(content, endAt);
            HasAssumeRole = false;
            // Plain substring test: sts:AssumeRole and any longer action name containing
            // AssumeRole set the flag, while sts:* does not.
            if (Raw.Content.IndexOf("AssumeRole") >= 0)
            {
                HasAssumeRole = true;
            }
        }
    }
    class ResourceElement : BaseElement
    {
        public static string Key = "\"Resource\":";
        public string[] Resources { get; set; }
        public List<string> RolesArn { get; set; }

        /// <summary>
        /// Accepts a value only if it is non-blank, starts with arn:aws: and splits into at least
        /// five non-empty colon-separated parts. Empty parts are dropped, so arn:aws:iam::1:role/r
        /// gives arn, aws, iam, 1, role/r and passes, while arn:aws:s3:::bucket gives four parts
        /// and fails.
        /// </summary>
        private bool ValidArnFormat(string roleArn)
        {
            if(string.IsNullOrWhiteSpace(roleArn))
            {
                return false;
            }

            if (!roleArn.StartsWith("arn:aws:"))
            {
                return false;
            }

            var tokens = roleArn.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

            if (tokens == null || tokens.Length <5)
            {
                return false;
            }
            return true;
        }
        public override void ProcessElement(string content, int endAt)
        {
            base.ProcessElement(content, endAt);
            RolesArn = new List<string>();
            // A '[' in the slice selects the list form, which is cut from '[' up to but not
            // including the first ']'.
            int start = Raw.Content.IndexOf("[");
            int end = -1;
            if (start >= 0)
            {
                end = Raw.Content.IndexOf("]");
                if (end >= 0 && end > start)
                {
                    // For ["arn:aws:iam::1:role/r", "*"] the comma split yields
                    // ["arn:aws:iam::1:role/r" and  "*", whose token 1 values are
                    // arn:aws:iam::1:role/r and *; only the first passes ValidArnFormat.
                    Resources = Raw.Content.Substring(start, end - start).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (Resources != null)
                    {
                        foreach (var r in Resources)
                        {
                            // Token 0 is whatever precedes the first quote (possibly empty), so
                            // token index 1 is the quoted value.
                            var tokens = r.Split(new char[] { '"' }, StringSplitOptions.None);
                            if (tokens != null && tokens.Length > 1)
                            {
                                if (ValidArnFormat(tokens[1]))
                                {
                                    RolesArn.Add(tokens[1]);
                                }
                            }
                        }
                    }
                }

            }
            else
            {
                // Scalar form: the value is whatever lies between the first and last double quote,
                // which trims the trailing comma, or the closing brace when Resource is the last
                // section.
                Resources = new string[] { Raw.Content };
                start = Resources[0].IndexOf("\"");
                if (start >= 0)
                {
                    end = Resources[0].LastIndexOf("\"");
                    if (end > start)
                    {
                        string s = Resources[0].Substring(start + 1, end - 1 - start);
                       
                        if (ValidArnFormat(s))
                        {
                            RolesArn.Add(s);
                        }
                    }
                }
            }

        }
    }
    /// <summary>
    /// StartAt and EndAt are the brace offsets within the statement segment and Content is the text
    /// between them inclusive; AwsPolicy sets all three before calling ProcessContent.
    /// </summary>
    class ElementContainer
    {
        public int StartAt { get; set; }
        public int EndAt { get; set; }
        public string Content { get; set; }

        public bool NotAnItem { get; set; }

        /// <summary>
        /// These three stay null until ProcessContent runs, and remain null when Content is blank.
        /// </summary>
        private EffectElement Effect { get; set; }
        private ActionElement Action { get; set; }
        private ResourceElement Resource { get; set; }

        /// <summary>
        /// Returns null when the key is absent. Only the first occurrence counts, so a later repeat
        /// of the key, for example inside a nested object, is ignored.
        /// </summary>
        private ElementSection GetElement(ElementSectionName name, string elementKey)
        {
            int index = Content.IndexOf(elementKey);
            if (index < 0)
            {
                return null;
            }

            return new ElementSection
            {
                Name = name,
                SectionStartAt = index,
                StartAt = index + elementKey.Length
            };
        }
        private EffectElement GetEffectElement()
        {
            ElementSection? section = GetElement(ElementSectionName.Effect, EffectElement.Key);
            if (section == null)
            {
                return null;
            }
            return new EffectElement { Raw = section };
        }
        private ActionElement GetActionElement()
        {
            ElementSection? section = GetElement(ElementSectionName.Action, ActionElement.Key);
            if(section == null)
            {
                return null;
            }
            return new ActionElement { Raw = section };

        }
        private ResourceElement GetResourceElement()
        {
            ElementSection? section = GetElement(ElementSectionName.Resources, ResourceElement.Key);
            if(section == null)
            {
                return null;
            }
            return new ResourceElement { Raw = section };

        }

        /// <summary>
        /// Sorts the three sections by StartAt with a decision tree covering all six orderings. The
        /// keys differ right after their opening quote, so no two can start at the same offset.
        /// Only called once all three elements and their Raw sections exist.
        /// </summary>
        private BaseElement[] GetElementOrder()
        {

            var ordered = new List<BaseElement>();
            if (Effect.Raw.StartAt < Action.Raw.StartAt)
            {
                if (Effect.Raw.StartAt < Resource.Raw.StartAt)
                {
                    if (Action.Raw.StartAt < Resource.Raw.StartAt)
                    {
                        ordered.Add(Effect);
                        ordered.Add(Action);
                        ordered.Add(Resource);
                    }
                    else
                    {
                        ordered.Add(Effect);
                        ordered.Add(Resource);
                        ordered.Add(Action);
                    }

                }
                else
                {
                    ordered.Add(Resource);
                    ordered.Add(Effect);
                    ordered.Add(Action);
                }

            }
            else if (Effect.Raw.StartAt < Resource.Raw.StartAt)
            {
                ordered.Add(Action);
                ordered.Add(Effect);
                ordered.Add(Resource);
            }
            else if (Action.Raw.StartAt < Resource.Raw.StartAt)
            {
                ordered.Add(Action);
                ordered.Add(Resource);
                ordered.Add(Effect);
            }
            else
            {
                ordered.Add(Resource);
                ordered.Add(Action);
                ordered.Add(Effect);
            }
            return ordered.ToArray();
        }
        public void ProcessContent()
        {
            Effect = null;
            Action = null;
            Resource = null;
            if (string.IsNullOrWhiteSpace(Content))
            {
                return;
            }
            Effect = GetEffectElement();
            Action = GetActionElement();
            Resource = GetResourceElement();

            // A statement lacking any of the three keys gets placeholders with false flags and an
            // empty ARN list, so it never yields roles.
            if(Effect == null || Action == null || Resource == null)
            {
                Effect = new EffectElement
                {
                    Raw = null,
                    IsAllow = false
                };
                Action = new ActionElement
                {
                    Raw = null,
                    HasAssumeRole = false
                };
                Resource = new ResourceElement
                {
                    Raw = null,
                    Resources = new string[] { },
                    RolesArn = new List<string>()
                };

            }
            else
            {

                BaseElement[] order = GetElementOrder();
                // Walks backward: the last section ends at the final character of Content, and
                // each earlier one ends just before the next section's key quote. Example: with
                // SectionStartAt values Effect 2, Action 20 and Resource 40, Resource runs to the
                // end, Action ends at 39 and Effect at 19.
                int endAtIndex = Content.Length - 1;
                for (int i = order.Length - 1; i >= 0; i--)
                {
                    if (i != order.Length - 1)
                    {
                        endAtIndex = (order[i + 1].Raw.SectionStartAt - 1);
                    }
                    order[i].ProcessElement(Content, endAtIndex);
                }
            }
        }

        /// <summary>
        /// Returns a new list built from the ARNs, so callers can change it without touching this
        /// container.
        /// </summary>
        public List<string> GetRolesArn()
        {
            if (!IsAllowAssumeRole())
            {
                return new List<string>();
            }
            if (Resource == null)
            {
                return new List<string>();
            }
            return Resource.RolesArn.ToList();
        }

        /// <summary>
        /// False before ProcessContent runs or when Content was blank; otherwise both the Allow
        /// flag and the AssumeRole flag must hold.
        /// </summary>
        public bool IsAllowAssumeRole()
        {
            if (Effect == null || Action == null)
            {
                return false;
            }
            return Effect.IsAllow && Action.HasAssumeRole;
        }
    }
}
