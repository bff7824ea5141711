using System;
using System.Collections.Generic;
using Amazon.CloudTrail.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AwsNative.Security
{
    /// <summary>
    /// Resolve o atributo {@link AssetANAssetInfo#ENCRYPTED} a partir do
    /// {@code Event.CloudTrailEvent} (string JSON crua do CloudTrail).
    /// <para>
    /// Estratégia em camadas:
    /// </para>
    /// <list type="number">
    ///   <item>Caminhos booleanos conhecidos ({@code encrypted}, {@code storageEncrypted},
    ///         {@code sseEnabled}) — sinal direto e autoritativo.</item>
    ///   <item>Valores de SSE ({@code aws:kms}, {@code AES256}), status {@code ENABLED} do DynamoDB
    ///         e presença de {@code kmsKeyId} ⇒ encrypted.</item>
    /// </list>
    /// <para>
    /// Retorna {@code null} quando o JSON é malformado ou o evento não revela encryption
    /// (sem evidência ⇒ null).
    /// </para>
    /// </summary>
    public static class CloudTrailEncryption
    {
        /// <summary>
        /// Case-insensitive, so "AES256" and "aes256" both count as encrypted.
        /// </summary>
        private static readonly HashSet<string> SseValuesEncrypted =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "aws:kms", "AES256" };

        // Caminhos booleanos cujo valor decide diretamente o resultado:
        //   - request/responseParameters.encrypted / storageEncrypted / sseEnabled.
        //   - SSESpecification.Enabled (PascalCase) e sseSpecification.enabled (camelCase) do DynamoDB.
        private static readonly string[] BooleanTruePaths = new[]
        {
            "requestParameters.encrypted",
            "responseElements.encrypted",
            "requestParameters.storageEncrypted",
            "responseElements.storageEncrypted",
            "requestParameters.sseEnabled",
            "responseElements.sseEnabled",
            "requestParameters.SSESpecification.Enabled",
            "responseElements.SSESpecification.Enabled",
            "requestParameters.sseSpecification.enabled",
            "responseElements.sseSpecification.enabled"
        };

        // Caminhos de SSE estruturado: presença do campo de chave KMS implica encrypted.
        private static readonly string[] KmsPresencePaths = new[]
        {
            "requestParameters.kmsKeyId",
            "responseElements.kmsKeyId",
            "requestParameters.kmsMasterKeyId",
            "responseElements.kmsMasterKeyId",
            "requestParameters.SSESpecification.KMSMasterKeyId",
            "responseElements.SSESpecification.KMSMasterKeyId"
        };

        /// <summary>
        /// Sobrecarga conveniente que recebe o {@code Event} do SDK e acessa
        /// {@code CloudTrailEvent} internamente.
        /// </summary>
        public static bool? IsEncrypted(Event cloudTrailEvent)
        {
            if (cloudTrailEvent == null || string.IsNullOrWhiteSpace(cloudTrailEvent.CloudTrailEvent))
                return null;
            return IsEncryptedFromJson(cloudTrailEvent.CloudTrailEvent);
        }

        /// <summary>
        /// Avalia a string JSON crua. Útil para diagnóstico (testes, log) ou quando o caller
        /// já tem o {@code CloudTrailEvent} em mãos.
        /// </summary>
        public static bool? IsEncryptedFromJson(string cloudTrailEventJson)
        {
            var result = TryIsEncryptedFromJson(cloudTrailEventJson, out var signal);
            // A null signal means no evidence or a parse failure, so "false" from the Try method
            // becomes null, never false.
            if (signal == null)
                return null;
            return result;
        }

        /// <summary>
        /// Variante que também devolve o sinal que decidiu o resultado (caminho JSON + valor).
        /// Sinal vem em formato de debug: {@code "boolean:requestParameters.encrypted=true"},
        /// {@code "sse:requestParameters.serverSideEncryption=aws:kms"}, {@code "presence:responseElements.kmsKeyId"}.
        /// </summary>
        public static bool TryIsEncryptedFromJson(string cloudTrailEventJson, out string sourceSignal)
        {
            // The signal stays null on every path that returns false without evidence, which the
            // wrapper depends on.
            sourceSignal = null;
            if (string.IsNullOrWhiteSpace(cloudTrailEventJson))
                return false;

            JToken root;
            try
            {
                root = JToken.Parse(cloudTrailEventJson);
            }
            catch (JsonException)
            {
                // Malformed JSON is treated as no evidence rather than thrown.
                return false;
            }

            // 1. Caminhos booleanos diretos.
            foreach (var path in BooleanTruePaths)
            {
                var token = root.SelectToken(path);
                // Only real JSON booleans qualify; the string "true" is skipped here and may be
                // caught by later steps.
                if (token != null && token.Type == JTokenType.Boolean)
                {
                    // An explicit false stops the search, so later KMS-key evidence cannot
                    // override it.
                    var value = token.Value<bool>();
                    sourceSignal = $"boolean:{path}={(value ? "true" : "false")}";
                    return value;
                }
            }

            // 2. serverSideEncryption string ("aws:kms" / "AES256") em requestParameters ou responseElements.
            var sseToken = root.SelectToken("requestParameters.serverSideEncryption")
                        ?? root.SelectToken("responseElements.serverSideEncryption");
            // An unrecognised string value falls through to later checks instead of meaning
            // unencrypted.
            if (sseToken != null && sseToken.Type == JTokenType.String
                && SseValuesEncrypted.Contains(sseToken.Value<string>()))
            {
                sourceSignal = $"sse:{sseToken.Path}={sseToken.Value<string>()}";
                return true;
            }

            // 2b. sseAlgorithm com valores "aws:kms" (KMS) ou "AES256" (SSE-S3).
            //     Se ausente, segue para as próximas verificações.
            var sseAlgToken = root.SelectToken("requestParameters.sseAlgorithm")
                            ?? root.SelectToken("responseElements.sseAlgorithm");
            if (sseAlgToken != null && sseAlgToken.Type == JTokenType.String
                && SseValuesEncrypted.Contains(sseAlgToken.Value<string>()))
            {
                sourceSignal = $"sseAlgorithm:{sseAlgToken.Path}={sseAlgToken.Value<string>()}";
                return true;
            }

            // 3. DynamoDB — status de SSE, avaliado ANTES do discriminador por presença de kmsKeyId.
            var ddbStatus = root.SelectToken("responseElements.SSEDescription.Status")
                         ?? root.SelectToken("requestParameters.SSESpecification.Status");
            // Only "ENABLED" counts; "DISABLED" or other statuses continue to the key-presence
            // check.
            if (ddbStatus != null && ddbStatus.Type == JTokenType.String
                && string.Equals(ddbStatus.Value<string>(), "ENABLED", StringComparison.OrdinalIgnoreCase))
            {
                sourceSignal = $"dynamodbSSE:{ddbStatus.Path}=ENABLED";
                return true;
            }

            // 4. Presença de chave KMS explícita (request ou response).
            foreach (var path in KmsPresencePaths)
            {
                var token = root.SelectToken(path);
                // Presença (não ausente, não null literal, não undefined).
                if (token != null && token.Type != JTokenType.Null && token.Type != JTokenType.Undefined)
                {
                    sourceSignal = $"presence:{path}";
                    return true;
                }
            }

       

            // Sem evidência positiva ⇒ sinal desconhecido.
            return false;
        }
    }
}
