/*
 * Tests the object mapping library: builders whose properties match private-set properties by name
 * build immutable objects and load them back, including a nested builder property. A validated
 * builder stops Build with a rule's message. A field-name mapper chooses a direction from argument
 * order, and an attribute-mapped class is converted into a target whose member is declared as a
 * list interface.
 */
using System;
using System.Collections.Generic;
using ValneTia.ObjectMapping;
using ValneTia.ObjectMapping.AttributeMapping;
using ValneTia.ObjectMapping.ImmutableObjects;
using Xunit;

public class Address
{
    /// <summary>
    /// The private constructor means outside code can get an Address only through its Builder.
    /// </summary>
    private Address() { }

    public string City { get; private set; }

    public class Builder : ImmutableObjectBuilder<Address>
    {
        public string City { get; set; }
    }
}

public class Person
{
    private Person() { }

    public string Name { get; private set; }
    public int Age { get; private set; }
    public Address Home { get; private set; }
    public List<string> Tags { get; private set; }

    public class Builder : ValidatedImmutableObjectBuilder<Person>
    {
        public Builder()
        {
            // The rule returns an error message, or null when Name is valid; it is keyed by
            // property name so the builder's indexer can report it.
            ValidatedProperties.Add("Name", () => string.IsNullOrEmpty(Name) ? "Name is required" : null);
        }

        public string Name { get; set; }
        public int Age { get; set; }
        /// <summary>
        /// Typed as a builder, yet the test expects Build to produce an Address and LoadFromObject
        /// to fill a builder back.
        /// </summary>
        public Address.Builder Home { get; set; }
        public List<string> Tags { get; set; }
    }
}

/// <summary>
/// Other has no matching builder property; the test expects Build to fail with an ArgumentException
/// naming it.
/// </summary>
public class Broken
{
    public string Name { get; private set; }
    public int Other { get; private set; }

    public class Builder : ImmutableObjectBuilder<Broken>
    {
        public string Name { get; set; }
    }
}

public class Crew
{
    /// <summary>
    /// Declared as IList while the roadmap uses List, which the last test checks the converter can
    /// fill.
    /// </summary>
    public IList<string> Names { get; set; }
}

namespace Roadmaps
{
    [ObjectTypeMapping(typeof(Crew))]
    public class CrewRoadmap
    {
        public List<string> Names { get; set; }
    }
}

public class ObjectMappingTests
{
    [Fact]
    public void BuilderBuildsAndLoadsBackIncludingNestedBuilders()
    {
        var builder = new Person.Builder { Name = "Ann", Age = 41, Home = new Address.Builder { City = "Oslo" }, Tags = new List<string> { "x", "y" } };
        Person person = builder.Build();
        Assert.Equal("Ann", person.Name);
        Assert.Equal(41, person.Age);
        Assert.Equal("Oslo", person.Home.City);
        Assert.Equal(new[] { "x", "y" }, person.Tags);

        var loaded = new Person.Builder();
        loaded.LoadFromObject(person);
        Assert.Equal("Ann", loaded.Name);
        Assert.Equal(41, loaded.Age);
        Assert.Equal("Oslo", loaded.Home.City);
        Assert.Equal(new[] { "x", "y" }, loaded.Tags);
    }

    [Fact]
    public void ValidationErrorStopsTheBuild()
    {
        var builder = new Person.Builder { Age = 3 };
        // Age is set but Name is empty, so the rule yields its message through IsValid, Error and
        // the indexer.
        Assert.False(builder.IsValid);
        Assert.Equal("Name is required", builder.Error);
        Assert.Equal("Name is required", builder["Name"]);
        var ex = Assert.Throws<Exception>(() => builder.Build());
        Assert.Contains("Name is required", ex.Message);

        builder.Name = "Bo";
        Assert.True(builder.IsValid);
        Assert.Equal("Bo", builder.Build().Name);
    }

    [Fact]
    public void FieldNameMapperRefusesMismatchedPairs()
    {
        var mapper = new FieldNameMapper();
        // Argument order sets the direction: builder first gives MapFrom, target first gives
        // MapTo.
        Assert.Equal(ObjectMappingDirection.MapFrom, mapper.DetermineObjectMappingDirection(typeof(Address.Builder), typeof(Address)));
        Assert.Equal(ObjectMappingDirection.MapTo, mapper.DetermineObjectMappingDirection(typeof(Address), typeof(Address.Builder)));
        // Unrelated types such as string and int make the mapper throw.
        Assert.Throws<Exception>(() => mapper.DetermineObjectMappingDirection(typeof(string), typeof(int)));
        var ex = Assert.Throws<ArgumentException>(() => new Broken.Builder { Name = "n" }.Build());
        Assert.Contains("Other", ex.Message);
    }

    [Fact]
    public void AttributeMappingFillsAMemberDeclaredAsAListInterface()
    {
        // The converter is given the "Roadmaps" namespace and this assembly.
        var converter = new AttributeMappingConverter("Roadmaps", typeof(Roadmaps.CrewRoadmap).Assembly);
        Crew crew = converter.ConvertToMappedObject<Crew, Roadmaps.CrewRoadmap>(new Roadmaps.CrewRoadmap { Names = new List<string> { "Ann", "Bo" } });
        Assert.Equal(new[] { "Ann", "Bo" }, crew.Names);
    }
}
