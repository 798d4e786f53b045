using System;
using System.Activities;
using System.Activities.XamlIntegration;
using System.IO;
using System.Runtime.CompilerServices;
using JalriMex.ApplicationServices;
using JalriMex.BPM.WFDesigner.Helper;
using JalriMex.CustomExpression.Kernels;
using JalriMex.Utility;
using Xunit;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

namespace JalriMex.Tests
{
    /// <summary>
    /// Mono's WCF finds a contract or service named in the config by reading the loaded assemblies in load
    /// order, and fails at the first one it cannot read whole: 006, 010 and 014 hold WPF types, which Mono
    /// lacks. 003 and 025 are loaded before any test runs, so they come first.
    /// </summary>
    static class WcfLookupOrder
    {
        [ModuleInitializer]
        internal static void LoadContractsFirst()
        {
            GC.KeepAlive(typeof(IBPMService).Assembly);
            GC.KeepAlive(typeof(Services.Program).Assembly);
        }
    }

    /// <summary>The designer's own rules that run without WPF.</summary>
    public class DesignerTests
    {
        /// <summary>Template copy: the copy gets the highest version with its last part raised.</summary>
        [Fact]
        public void IncreaseVersionRaisesTheLastGivenPart()
        {
            Assert.Equal("1.0.3", new Version("1.0.2").IncreaseVersion().ToString());
            Assert.Equal("1.3", new Version("1.2").IncreaseVersion().ToString());
            Assert.Equal("2.0.0.10", new Version("2.0.0.9").IncreaseVersion().ToString());
        }

        /// <summary>New template: its data is a workflow with no root yet, for RootPanel from the toolbox.</summary>
        [Fact]
        public void NewTemplateDataLoadsAsAnEmptyWorkflow()
        {
            var workflow = (DynamicActivity)ActivityXamlServices.Load(new StringReader(FileHelper.EmptyWorkflow));
            Assert.Equal("ActivityBuilder", workflow.Name);
            Assert.Null(workflow.Implementation);
        }

        /// <summary>Route rule editor: only a well-formed condition is accepted.</summary>
        [Fact]
        public void ValidateExpressionAcceptsOnlyConditions()
        {
            Assert.True(RPN.Instance.ValidateExpression("#金额# ≥ 100 And ( #部门# In 财务部,人事部 Or #金额# × 2 > #预算# )"));
            Assert.False(RPN.Instance.ValidateExpression("#金额# ≥"));
            Assert.False(RPN.Instance.ValidateExpression("( #金额# > 1"));
            Assert.False(RPN.Instance.ValidateExpression("#金额# > 1 )"));
            Assert.False(RPN.Instance.ValidateExpression("#金额# + 100"));
            Assert.False(RPN.Instance.ValidateExpression("#金额# > 1 And 2"));
            Assert.False(RPN.Instance.ValidateExpression("#金额# > #预算# > 1"));
        }
    }
}
