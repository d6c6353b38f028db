using System;
using System.Collections.Generic;
using System.Reflection;
using elbeRo;
using elbeRo.GameObjectStateMachine;
using UnityEngine;
using Xunit;
using Severity = elbeRo.VerificationMessage.MessageSeverity;

namespace Tests.Statemachine
{
	/// <summary>
	/// Verify attributes on field values; OnDestroyDelegate and OnEnableDelegate events; NTPHelper.
	/// </summary>
	public class VerifyAndDelegateTests : EngineTest
	{
		static (bool, Severity?) Check(VerifyFieldAttribute attribute, object value)
		{
			var messages = new List<VerificationMessage>();
			bool valid = attribute.Verify(value, messages);
			Assert.Equal(valid, messages.Count == 0);
			return (valid, valid ? (Severity?)null : messages[0].Severity);
		}

		[Fact]
		public void ControllerIdIsVerifiedByItsFieldAttribute()
		{
			var field = typeof(GameObjectController).GetField("id", BindingFlags.Instance | BindingFlags.NonPublic);
			var attribute = field.GetCustomAttribute<VerifyFieldAttribute>();
			var controller = ScriptableObject.CreateInstance<GameObjectController>();
			Assert.Equal((false, Severity.Error), Check(attribute, field.GetValue(controller)));
			field.SetValue(controller, "a1b2");
			Assert.Equal((true, (Severity?)null), Check(attribute, field.GetValue(controller)));
		}

		[Theory]
		[InlineData("", false, Severity.Error)]
		[InlineData("x", true, null)]
		[InlineData(new int[0], false, Severity.Error)]
		[InlineData(new[] { 1 }, true, null)]
		[InlineData(null, false, Severity.Error)]
		[InlineData(5, false, Severity.Internal)]
		public void NotEmptyAcceptsOnlyStringsAndCollectionsWithContent(object value, bool valid, Severity? severity)
		{
			Assert.Equal((valid, severity), Check(new VerifyNotEmptyAttribute(), value));
		}

		[Fact]
		public void DestroyedObjectsCountAsNull()
		{
			var alive = new GameObject("alive");
			var gone = new GameObject("gone");
			UnityEngine.Object.DestroyImmediate(gone);
			Assert.Equal((true, (Severity?)null), Check(new VerifyNotNullAttribute(), alive));
			Assert.Equal((false, Severity.Error), Check(new VerifyNotNullAttribute(), gone));
			Assert.Equal((true, (Severity?)null), Check(new VerifyContiguousAttribute(), new List<GameObject> { alive }));
			Assert.Equal((false, Severity.Error), Check(new VerifyContiguousAttribute(), new List<GameObject> { alive, gone }));
			Assert.Equal((false, Severity.Internal), Check(new VerifyContiguousAttribute(), null));
		}

		[Theory]
		[InlineData("MoreGames", true, null)]
		[InlineData("NoSuchKey", false, Severity.Warning)]
		[InlineData(null, false, Severity.Error)]
		[InlineData(5, false, Severity.Internal)]
		public void LocalizationKeyMustExist(object value, bool valid, Severity? severity)
		{
			Assert.Equal((valid, severity), Check(new VerifyLocalizationAvailableAttribute(), value));
		}

		[Fact]
		public void OnDestroyDelegateReportsTheObjectAtTheEndOfTheFrame()
		{
			var go = new GameObject("bowl");
			var destroyed = new List<GameObject>();
			go.AddComponent<OnDestroyDelegate>().OnDestroyed += destroyed.Add;
			UnityEngine.Object.Destroy(go);
			Assert.Empty(destroyed);
			Host.RunFrame(0.02f);
			Assert.Equal(new[] { go }, destroyed);
		}

		[Fact]
		public void OnEnableDelegateReportsEachActivationChange()
		{
			var go = new GameObject("menu");
			var log = new List<string>();
			var d = go.AddComponent<OnEnableDelegate>();
			d.OnEnabled += g => log.Add("on " + g.name);
			d.OnDisabled += g => log.Add("off " + g.name);
			go.SetActive(false);
			go.SetActive(true);
			d.enabled = false;
			Assert.Equal(new[] { "off menu", "on menu", "off menu" }, log);
		}

		[Fact]
		public void NetworkTimeIsNearNow()
		{
			Assert.InRange(NTPHelper.GetNetworkTime("127.0.0.1"), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
		}
	}
}
