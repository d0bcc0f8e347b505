/*
 * Tests that JObject builds, prints and parses JSON text, and that JSerializer reads back what it
 * writes. Each test builds a value, turns it into text, parses that text again and compares the
 * result, or checks that malformed input throws JSerializerException. Only
 * TransformStateRoundTrips makes GameObjects, and it calls Engine.Reset both before and after
 * them.
 */
using System;
using Prinelix.Serialization.Json;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class JsonTests
	{
		[Fact]
		public void NestedObjectsAndArraysRoundTrip()
		{
			var root = new JObject();
			var list = new JObject();
			list.Add(1);
			list.Add("two");
			// An empty JObject holds no value: it prints as null in the expected text and reads
			// back as a null node.
			list.Add(new JObject());
			root.AddField("Version", "0.90.00");
			root.AddField("List", list);
			var inner = new JObject();
			inner.AddField("Flag", true);
			root.AddField("Inner", inner);

			var text = root.ToString();
			// Fields print in the order they were added, and ToString() writes no whitespace.
			Assert.Equal("{\"Version\":\"0.90.00\",\"List\":[1,\"two\",null],\"Inner\":{\"Flag\":true}}", text);

			var back = new JObject(text);
			Assert.Equal(3, back.GetField("List").Count);
			Assert.Equal("two", back.GetField("List").Children[1].GetValue<string>());
			Assert.True(back.GetField("List").Children[2].IsNull());
			Assert.True(back.GetField("Inner").GetField("Flag").GetValue<bool>());
			Assert.Null(back.GetField("Missing"));
			// ToString(true) gives another text form; parsing it and printing compactly must give
			// the same text, so both forms carry the same content.
			Assert.Equal(text, new JObject(back.ToString(true)).ToString());
		}

		[Fact]
		public void NumbersKeepTheirValue()
		{
			// 637000000000000001 is above 2^53, where a double can no longer hold every integer,
			// so reading it as a long must keep its last digit.
			var data = new JObject("{\"Int\":-42,\"Big\":637000000000000001,\"Float\":1.5e2,\"Small\":0.1}");
			Assert.Equal(-42, data.GetField("Int").GetValue<int>());
			Assert.Equal(637000000000000001L, data.GetField("Big").GetValue<long>());
			Assert.Equal(150f, data.GetField("Float").GetValue<float>());
			Assert.Equal(0.1, data.GetField("Small").GetValue<double>());
			// 0.1 must print as the short form "0.1" and not as a longer binary expansion.
			Assert.Equal("0.1", new JObject(data.GetField("Small").ToString()).ToString());
		}

		[Fact]
		public void StringsWithEscapesRoundTrip()
		{
			// Covers each kind of escape: quote, backslash, newline, tab, a non-ASCII letter, and
			// a control character below 0x20, which JSON requires to be escaped.
			const string value = "quote \" slash \\ line\nbreak tab\t unicode \u00e9 control \u0001";
			var obj = new JObject();
			obj.AddField("S", value);
			Assert.Equal(value, new JObject(obj.ToString()).GetField("S").GetValue<string>());
			Assert.Equal("A/é", new JObject("\"A\\/\\u00e9\"").GetValue<string>());
		}

		/// <summary>
		/// Each text is malformed in one way: an unclosed object, a missing colon, a trailing
		/// comma, an unterminated string, content after the value and a truncated literal.
		/// </summary>
		[Theory]
		[InlineData("{\"a\":1")]
		[InlineData("{\"a\" 1}")]
		[InlineData("[1,]")]
		[InlineData("\"unterminated")]
		[InlineData("{\"a\":1} trailing")]
		[InlineData("nul")]
		public void BadTextThrows(string text)
		{
			Assert.Throws<JSerializerException>(() => new JObject(text));
		}

		[Fact]
		public void EmptyTextIsNull()
		{
			// Empty or whitespace-only text gives a null node instead of throwing like the
			// malformed texts.
			Assert.True(new JObject("").IsNull());
			Assert.True(new JObject(" ").IsNull());
		}

		[Fact]
		public void SerializerReadsBackValuesAndStructs()
		{
			var time = new DateTime(2026, 3, 5, 14, 30, 0);
			Assert.Equal(time, JSerializer.Deserialize<DateTime>(new JObject(JSerializer.Serialize(time).ToString())));
			Assert.Equal(FadeModeForTest.Second, JSerializer.Deserialize<FadeModeForTest>(JSerializer.Serialize(FadeModeForTest.Second)));
			// A plain integer is read as an enum member's value, so 1 gives Second.
			Assert.Equal(FadeModeForTest.Second, JSerializer.Deserialize<FadeModeForTest>(JObject.CreateInteger(1)));
			var position = new Vector3(1.5f, -2f, 3.25f);
			Assert.Equal(position, JSerializer.Deserialize<Vector3>(new JObject(position.Serialize().ToString())));
			Assert.Throws<JSerializerException>(() => JSerializer.Deserialize<int>(JObject.CreateString("x")));
			Assert.Throws<JSerializerException>(() => JSerializer.Deserialize<bool>(new JObject()));
		}

		[Fact]
		public void TransformStateRoundTrips()
		{
			Engine.Reset();
			var source = new GameObject("source").transform;
			source.position = new Vector3(1, 2, 3);
			source.rotation = Quaternion.Euler(0, 90, 0);
			source.localScale = new Vector3(2, 2, 2);
			var target = new GameObject("target").transform;

			// The whole Transform is written, then read into an existing transform instead of a
			// new one.
			JSerializer.DeserializeInto(new JObject(JSerializer.Serialize(source).ToString()), target);

			Assert.Equal(source.position, target.position);
			Assert.Equal(source.rotation, target.rotation);
			Assert.Equal(source.localScale, target.localScale);
			Engine.Reset();
		}

		private enum FadeModeForTest { First, Second }
	}
}
