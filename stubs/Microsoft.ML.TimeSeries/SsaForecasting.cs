// Stand-in for the Microsoft.ML.TimeSeries package, which the registry does not serve: forecasting by
// singular spectrum analysis (SSA) as ForecastBySsa gives it, with the members 037 calls. Fit embeds the
// first trainSize values of the input column in a trajectory matrix of windowSize rows, takes the rank
// leading eigenvectors of its lag covariance and forms from them the linear recurrence that continues the
// signal. Each value consumed (a row of Transform, or TimeSeriesPredictionEngine.Predict(example)) moves
// the window on by one; the forecast is the recurrence run horizon steps ahead, its bounds the forecast
// plus or minus z(confidenceLevel) times the deviation of the one-step errors on the training values,
// widened with the square root of the step. Not done here: adaptive retraining (isAdaptive,
// discountFactor, seriesLength) and root stabilisation (shouldStabilize). CheckPoint saves the state as
// an ML.NET model (a value mapping that holds it), so MLContext.Model.Load reads it back and
// CreateTimeSeriesEngine goes on from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.ML.Data;
using Microsoft.ML.Runtime;
using Microsoft.ML.Transforms.TimeSeries;
using Newtonsoft.Json;

namespace Microsoft.ML
{
    public static class TimeSeriesCatalog
    {
        public static SsaForecastingEstimator ForecastBySsa(this ForecastingCatalog catalog, string outputColumnName, string inputColumnName,
            int windowSize, int seriesLength, int trainSize, int horizon, bool isAdaptive = false, float discountFactor = 1,
            RankSelectionMethod rankSelectionMethod = RankSelectionMethod.Exact, int? rank = null, bool shouldStabilize = true,
            string confidenceLowerBoundColumn = null, string confidenceUpperBoundColumn = null, float confidenceLevel = 0.95f)
        {
            return new SsaForecastingEstimator(outputColumnName, inputColumnName, windowSize, seriesLength, trainSize, horizon,
                rank, confidenceLowerBoundColumn, confidenceUpperBoundColumn, confidenceLevel);
        }
    }
}

namespace Microsoft.ML.Transforms.TimeSeries
{
    /// <summary>
    /// How the rank of the SSA subspace is chosen when none is given: here always from the exact
    /// eigenvalues (the smallest rank holding 90% of their sum).
    /// </summary>
    public enum RankSelectionMethod
    {
        Fixed,
        Exact,
        Fast
    }

    public sealed class SsaForecastingEstimator : IEstimator<SsaForecastingTransformer>
    {
        private readonly SsaState _template;
        private readonly int _windowSize;
        private readonly int _trainSize;
        private readonly int? _rank;

        internal SsaForecastingEstimator(string outputColumnName, string inputColumnName, int windowSize, int seriesLength, int trainSize,
            int horizon, int? rank, string lowerBoundColumn, string upperBoundColumn, float confidenceLevel)
        {
            if (windowSize < 2)
                throw new ArgumentOutOfRangeException(nameof(windowSize), "The window size must be at least 2.");
            if (trainSize <= 2 * windowSize)
                throw new ArgumentOutOfRangeException(nameof(trainSize), "The train size must be greater than twice the window size.");
            if (horizon < 1)
                throw new ArgumentOutOfRangeException(nameof(horizon), "The horizon must be at least 1.");
            _windowSize = windowSize;
            _trainSize = trainSize;
            _rank = rank;
            _template = new SsaState
            {
                InputColumn = inputColumnName ?? outputColumnName,
                ForecastColumn = outputColumnName,
                LowerBoundColumn = lowerBoundColumn,
                UpperBoundColumn = upperBoundColumn,
                Horizon = horizon,
                ConfidenceLevel = confidenceLevel
            };
        }

        public SsaForecastingTransformer Fit(IDataView input)
        {
            double[] series = input.GetColumn<float>(_template.InputColumn).Take(_trainSize).Select(v => (double)v).ToArray();
            if (series.Length < _trainSize)
                throw new InvalidOperationException($"The data has {series.Length} rows, fewer than the train size {_trainSize}.");
            SsaState state = _template.Clone();
            state.Train(series, _windowSize, _rank);
            return new SsaForecastingTransformer(state);
        }

        public SchemaShape GetOutputSchema(SchemaShape inputSchema)
        {
            // A concatenation of horizon copies of the input column has the shape of a forecast column.
            var transforms = new MLContext().Transforms;
            SchemaShape shape = inputSchema;
            foreach (string name in _template.OutputColumns())
                shape = transforms.Concatenate(name, Enumerable.Repeat(_template.InputColumn, _template.Horizon).ToArray()).GetOutputSchema(shape);
            return shape;
        }
    }

    /// <summary>
    /// The trained forecaster. Transform consumes the rows of the input in order, starting from the
    /// state at the end of the training values, and gives each row the forecast made after it.
    /// </summary>
    public sealed class SsaForecastingTransformer : ITransformer
    {
        internal SsaState State { get; }

        internal SsaForecastingTransformer(SsaState state)
        {
            State = state;
        }

        public bool IsRowToRowMapper => false;

        public DataViewSchema GetOutputSchema(DataViewSchema inputSchema)
        {
            var builder = new DataViewSchema.Builder();
            builder.AddColumns(inputSchema);
            foreach (string name in State.OutputColumns())
                builder.AddColumn(name, new VectorDataViewType(NumberDataViewType.Single, State.Horizon));
            return builder.ToSchema();
        }

        public IRowToRowMapper GetRowToRowMapper(DataViewSchema inputSchema)
        {
            throw new NotSupportedException("The SSA forecaster keeps state between rows; use Transform or a time series engine.");
        }

        public IDataView Transform(IDataView input)
        {
            SsaState state = State.Clone();
            var rows = new List<float[][]>();
            foreach (float value in input.GetColumn<float>(State.InputColumn))
            {
                state.Consume(value);
                rows.Add(state.ForecastColumns());
            }
            return new AppendedColumnsView(input, GetOutputSchema(input.Schema), rows);
        }

        void ICanSaveModel.Save(ModelSaveContext ctx)
        {
            throw new NotSupportedException("Save the forecaster with TimeSeriesPredictionEngine.CheckPoint.");
        }
    }

    /// <summary>
    /// Forecasts one value at a time: Predict(example) consumes the example's input value and
    /// forecasts from there; Predict() forecasts from the current state without changing it.
    /// </summary>
    public sealed class TimeSeriesPredictionEngine<TSrc, TDst> : IDisposable
        where TSrc : class
        where TDst : class, new()
    {
        private readonly SsaState _state;

        internal TimeSeriesPredictionEngine(SsaState state)
        {
            _state = state;
        }

        public TDst Predict(TSrc example)
        {
            _state.Consume(Convert.ToDouble(Property(typeof(TSrc), _state.InputColumn).GetValue(example)));
            return Predict();
        }

        public TDst Predict()
        {
            var prediction = new TDst();
            float[][] columns = _state.ForecastColumns();
            string[] names = _state.OutputColumns().ToArray();
            for (int i = 0; i < names.Length; i++)
                Property(typeof(TDst), names[i]).SetValue(prediction, columns[i]);
            return prediction;
        }

        /// <summary>
        /// Writes the current state to modelPath as a model that MLContext.Model.Load reads.
        /// </summary>
        public void CheckPoint(IHostEnvironment env, string modelPath)
        {
            SsaCheckpoint.Save(_state, modelPath);
        }

        public void Dispose()
        {
        }

        private static PropertyInfo Property(Type type, string column)
        {
            return type.GetProperty(column) ?? throw new ArgumentOutOfRangeException(nameof(column), $"{type.Name} has no property {column}.");
        }
    }

    public static class TimeSeriesPredictionEngineExtensions
    {
        /// <summary>
        /// An engine over a copy of the forecaster's state: the forecaster fitted in this process (alone or
        /// last in a chain), or the one a checkpoint holds.
        /// </summary>
        public static TimeSeriesPredictionEngine<TSrc, TDst> CreateTimeSeriesEngine<TSrc, TDst>(this ITransformer transformer, IHostEnvironment env)
            where TSrc : class
            where TDst : class, new()
        {
            SsaForecastingTransformer forecaster = transformer as SsaForecastingTransformer
                ?? (transformer as IEnumerable<ITransformer>)?.OfType<SsaForecastingTransformer>().LastOrDefault();
            SsaState state = forecaster != null ? forecaster.State.Clone() : SsaCheckpoint.Read(transformer);
            return new TimeSeriesPredictionEngine<TSrc, TDst>(state);
        }
    }

    /// <summary>
    /// What a trained forecaster is: the recurrence, the last windowSize - 1 values, the error
    /// deviation and the output settings.
    /// </summary>
    internal sealed class SsaState
    {
        public string InputColumn;
        public string ForecastColumn;
        public string LowerBoundColumn;
        public string UpperBoundColumn;
        public int Horizon;
        public float ConfidenceLevel;
        // x[t] = sum over k of Coefficients[k] * x[t - (windowSize - 1) + k]
        public double[] Coefficients;
        // The last windowSize - 1 values, oldest first.
        public double[] Window;
        public double ErrorDeviation;

        public SsaState Clone()
        {
            var copy = (SsaState)MemberwiseClone();
            copy.Coefficients = (double[])Coefficients?.Clone();
            copy.Window = (double[])Window?.Clone();
            return copy;
        }

        public IEnumerable<string> OutputColumns()
        {
            yield return ForecastColumn;
            if (!string.IsNullOrEmpty(LowerBoundColumn))
                yield return LowerBoundColumn;
            if (!string.IsNullOrEmpty(UpperBoundColumn))
                yield return UpperBoundColumn;
        }

        public void Train(double[] series, int windowSize, int? rank)
        {
            int lag = windowSize;
            int columns = series.Length - lag + 1;
            var covariance = new double[lag, lag];
            for (int i = 0; i < lag; i++)
                for (int j = i; j < lag; j++)
                {
                    double sum = 0;
                    for (int t = 0; t < columns; t++)
                        sum += series[i + t] * series[j + t];
                    covariance[i, j] = covariance[j, i] = sum / columns;
                }

            Jacobi(covariance, lag, out double[] eigenvalues, out double[,] eigenvectors);
            int[] order = Enumerable.Range(0, lag).OrderByDescending(i => eigenvalues[i]).ToArray();
            int r = Math.Max(1, Math.Min(rank ?? RankByEnergy(order.Select(i => eigenvalues[i]).ToArray()), lag));

            // The recurrence from the leading eigenvectors: their last components (pi) weigh their first
            // windowSize - 1 components, scaled by 1 / (1 - nu^2), nu^2 being the sum of the pi squared.
            Coefficients = new double[lag - 1];
            double nu2 = 0;
            for (int k = 0; k < r; k++)
                nu2 += eigenvectors[lag - 1, order[k]] * eigenvectors[lag - 1, order[k]];
            if (nu2 < 1 - 1e-9)
            {
                for (int k = 0; k < r; k++)
                {
                    double pi = eigenvectors[lag - 1, order[k]];
                    for (int i = 0; i < lag - 1; i++)
                        Coefficients[i] += pi * eigenvectors[i, order[k]] / (1 - nu2);
                }
            }
            else
            {
                // The subspace holds no recurrence (a vertical eigenvector): the series carries on flat.
                Coefficients[lag - 2] = 1;
            }

            double squares = 0;
            int count = 0;
            for (int t = lag - 1; t < series.Length; t++)
            {
                double error = series[t] - Next(series, t - (lag - 1));
                squares += error * error;
                count++;
            }
            ErrorDeviation = Math.Sqrt(squares / count);
            Window = series.Skip(series.Length - (lag - 1)).ToArray();
        }

        public void Consume(double value)
        {
            Array.Copy(Window, 1, Window, 0, Window.Length - 1);
            Window[Window.Length - 1] = value;
        }

        /// <summary>
        /// The forecast, then the lower and upper bounds where they are asked for.
        /// </summary>
        public float[][] ForecastColumns()
        {
            var values = new List<double>(Window);
            var forecast = new float[Horizon];
            for (int h = 0; h < Horizon; h++)
            {
                double next = Next(values, values.Count - Window.Length);
                values.Add(next);
                forecast[h] = (float)next;
            }
            double z = NormalQuantile(0.5 + ConfidenceLevel / 2);
            var result = new List<float[]> { forecast };
            if (!string.IsNullOrEmpty(LowerBoundColumn))
                result.Add(forecast.Select((f, h) => (float)(f - z * ErrorDeviation * Math.Sqrt(h + 1))).ToArray());
            if (!string.IsNullOrEmpty(UpperBoundColumn))
                result.Add(forecast.Select((f, h) => (float)(f + z * ErrorDeviation * Math.Sqrt(h + 1))).ToArray());
            return result.ToArray();
        }

        private double Next(IList<double> values, int start)
        {
            double next = 0;
            for (int k = 0; k < Coefficients.Length; k++)
                next += Coefficients[k] * values[start + k];
            return next;
        }

        private static int RankByEnergy(double[] sortedEigenvalues)
        {
            double total = sortedEigenvalues.Sum(), sum = 0;
            for (int r = 0; r < sortedEigenvalues.Length; r++)
            {
                sum += sortedEigenvalues[r];
                if (sum >= 0.9 * total)
                    return r + 1;
            }
            return sortedEigenvalues.Length;
        }

        /// <summary>
        /// Eigenvalues and eigenvectors (as columns) of a symmetric matrix, by cyclic Jacobi rotations.
        /// </summary>
        private static void Jacobi(double[,] a, int n, out double[] values, out double[,] vectors)
        {
            vectors = new double[n, n];
            for (int i = 0; i < n; i++)
                vectors[i, i] = 1;
            for (int sweep = 0; sweep < 100; sweep++)
            {
                double off = 0, diagonal = 0;
                for (int p = 0; p < n; p++)
                {
                    diagonal += a[p, p] * a[p, p];
                    for (int q = p + 1; q < n; q++)
                        off += a[p, q] * a[p, q];
                }
                if (off <= 1e-30 * diagonal)
                    break;
                for (int p = 0; p < n - 1; p++)
                    for (int q = p + 1; q < n; q++)
                    {
                        if (a[p, q] == 0)
                            continue;
                        double theta = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                        double t = Math.Sign(theta == 0 ? 1 : theta) / (Math.Abs(theta) + Math.Sqrt(theta * theta + 1));
                        double c = 1 / Math.Sqrt(t * t + 1), s = t * c;
                        for (int k = 0; k < n; k++)
                        {
                            double akp = a[k, p], akq = a[k, q];
                            a[k, p] = c * akp - s * akq;
                            a[k, q] = s * akp + c * akq;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double apk = a[p, k], aqk = a[q, k];
                            a[p, k] = c * apk - s * aqk;
                            a[q, k] = s * apk + c * aqk;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double vkp = vectors[k, p], vkq = vectors[k, q];
                            vectors[k, p] = c * vkp - s * vkq;
                            vectors[k, q] = s * vkp + c * vkq;
                        }
                    }
            }
            values = new double[n];
            for (int i = 0; i < n; i++)
                values[i] = a[i, i];
        }

        /// <summary>
        /// The standard normal quantile of probability p in (0.5, 1) (Abramowitz and Stegun 26.2.23).
        /// </summary>
        private static double NormalQuantile(double p)
        {
            double t = Math.Sqrt(-2 * Math.Log(1 - p));
            return t - (2.515517 + 0.802853 * t + 0.010328 * t * t) / (1 + 1.432788 * t + 0.189269 * t * t + 0.001308 * t * t * t);
        }
    }

    /// <summary>
    /// The checkpoint file: an ML.NET model mapping the key "state" of column SsaForecastingStateKey to
    /// the state (JSON) in column SsaForecastingState.
    /// </summary>
    internal static class SsaCheckpoint
    {
        private const string Key = "state";
        private const string StateColumn = "SsaForecastingState";

        private sealed class KeyRow
        {
            public string SsaForecastingStateKey { get; set; }
        }

        private sealed class StateRow
        {
            public string SsaForecastingState { get; set; }
        }

        public static void Save(SsaState state, string modelPath)
        {
            var mlContext = new MLContext();
            IDataView keys = mlContext.Data.LoadFromEnumerable(new[] { new KeyRow { SsaForecastingStateKey = Key } });
            var pairs = new[] { new KeyValuePair<string, string>(Key, JsonConvert.SerializeObject(state)) };
            ITransformer mapping = mlContext.Transforms.Conversion.MapValue(StateColumn, pairs, nameof(KeyRow.SsaForecastingStateKey)).Fit(keys);
            mlContext.Model.Save(mapping, keys.Schema, modelPath);
        }

        public static SsaState Read(ITransformer model)
        {
            var mlContext = new MLContext();
            IDataView keys = mlContext.Data.LoadFromEnumerable(new[] { new KeyRow { SsaForecastingStateKey = Key } });
            IDataView mapped;
            try
            {
                mapped = model.Transform(keys);
            }
            catch (ArgumentOutOfRangeException e)
            {
                throw new InvalidOperationException("The model holds no SSA forecaster.", e);
            }
            if (mapped.Schema.GetColumnOrNull(StateColumn) == null)
                throw new InvalidOperationException("The model holds no SSA forecaster.");
            string json = mlContext.Data.CreateEnumerable<StateRow>(mapped, reuseRowObject: false).First().SsaForecastingState;
            return JsonConvert.DeserializeObject<SsaState>(json);
        }
    }

    /// <summary>
    /// The input's rows with float vector columns added, their values given per row.
    /// </summary>
    internal sealed class AppendedColumnsView : IDataView
    {
        private readonly IDataView _input;
        private readonly List<float[][]> _rows;

        public AppendedColumnsView(IDataView input, DataViewSchema schema, List<float[][]> rows)
        {
            _input = input;
            Schema = schema;
            _rows = rows;
        }

        public bool CanShuffle => false;

        public DataViewSchema Schema { get; }

        public long? GetRowCount() => _rows.Count;

        public DataViewRowCursor GetRowCursor(IEnumerable<DataViewSchema.Column> columnsNeeded, Random rand = null)
        {
            int inputCount = _input.Schema.Count;
            var inputColumns = columnsNeeded.Where(c => c.Index < inputCount).Select(c => _input.Schema[c.Index]);
            return new Cursor(this, _input.GetRowCursor(inputColumns), columnsNeeded.Select(c => c.Index));
        }

        public DataViewRowCursor[] GetRowCursorSet(IEnumerable<DataViewSchema.Column> columnsNeeded, int n, Random rand = null)
        {
            return new[] { GetRowCursor(columnsNeeded, rand) };
        }

        private sealed class Cursor : DataViewRowCursor
        {
            private readonly AppendedColumnsView _view;
            private readonly DataViewRowCursor _input;
            private readonly HashSet<int> _active;
            private long _position = -1;

            public Cursor(AppendedColumnsView view, DataViewRowCursor input, IEnumerable<int> active)
            {
                _view = view;
                _input = input;
                _active = new HashSet<int>(active);
            }

            public override DataViewSchema Schema => _view.Schema;

            public override long Position => _position;

            public override long Batch => 0;

            public override bool MoveNext()
            {
                if (!_input.MoveNext())
                    return false;
                _position++;
                return true;
            }

            public override ValueGetter<DataViewRowId> GetIdGetter() => _input.GetIdGetter();

            public override bool IsColumnActive(DataViewSchema.Column column) => _active.Contains(column.Index);

            public override ValueGetter<TValue> GetGetter<TValue>(DataViewSchema.Column column)
            {
                int inputCount = _view._input.Schema.Count;
                if (column.Index < inputCount)
                    return _input.GetGetter<TValue>(_input.Schema[column.Index]);
                int appended = column.Index - inputCount;
                ValueGetter<VBuffer<float>> getter = (ref VBuffer<float> value) =>
                {
                    float[] values = _view._rows[(int)_position][appended];
                    value = new VBuffer<float>(values.Length, (float[])values.Clone());
                };
                return (ValueGetter<TValue>)(Delegate)getter;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    _input.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
